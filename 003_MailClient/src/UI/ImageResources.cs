using System.Drawing;
using System.Drawing.Drawing2D;
using MailClient.Common.UI.ImageList;

namespace MailClient.UI;

/// <summary>Small glyphs drawn at the sizes asked for: a down arrow and three dots ("more").</summary>
public class ImageResources
{
	private static readonly int[] sizes = { 16, 20, 24, 32, 48, 64 };
	private static ImageList? arrowDown;
	private static ImageList? dots;

	public static ImageList ArrowDown => arrowDown ??= Create(DrawArrowDown);

	public static ImageList Dots => dots ??= Create(DrawDots);

	private static ImageList Create(Action<Graphics, int> draw)
	{
		var list = new ImageList();
		foreach (int size in sizes)
		{
			list.AddImage(() =>
			{
				var bitmap = new Bitmap(size, size);
				using var graphics = Graphics.FromImage(bitmap);
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				draw(graphics, size);
				return bitmap;
			}, (ImageListSize)size);
		}
		return list;
	}

	private static void DrawArrowDown(Graphics graphics, int size)
	{
		float third = size / 3f;
		using var brush = new SolidBrush(Color.FromArgb(0x60, 0x60, 0x60));
		graphics.FillPolygon(brush, new[] { new PointF(third * 0.5f, third * 1.1f), new PointF(third * 2.5f, third * 1.1f), new PointF(size / 2f, third * 2.1f) });
	}

	private static void DrawDots(Graphics graphics, int size)
	{
		float diameter = Math.Max(2f, size / 6f);
		float gap = (size - 3 * diameter) / 4f;
		using var brush = new SolidBrush(Color.FromArgb(0x60, 0x60, 0x60));
		for (int i = 0; i < 3; i++)
			graphics.FillEllipse(brush, gap + i * (diameter + gap), (size - diameter) / 2f, diameter, diameter);
	}
}
