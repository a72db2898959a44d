using System.Drawing;
using System.Drawing.Text;

namespace MailClient.Common.UI;

/// <summary>
/// Draws emoji (text of one or a few characters) into images, for menu items and lists that show
/// an emoji as their picture. One shared instance; the image lists are made once per emoji.
/// </summary>
public sealed class EmojiRenderer
{
	public static EmojiRenderer Instance { get; } = new EmojiRenderer();

	private readonly Dictionary<string, MailClient.Common.UI.ImageList.ImageList?> cache = new Dictionary<string, MailClient.Common.UI.ImageList.ImageList?>();

	private EmojiRenderer()
	{
	}

	/// <summary>
	/// The emoji drawn in the common menu sizes, or null when the text is empty or no font draws
	/// it (nothing but blank pixels comes out).
	/// </summary>
	public MailClient.Common.UI.ImageList.ImageList? GetEmojiImageList(string emoji)
	{
		if (string.IsNullOrEmpty(emoji))
			return null;

		lock (cache)
		{
			if (cache.TryGetValue(emoji, out var cached))
				return cached;

			MailClient.Common.UI.ImageList.ImageList? list = new MailClient.Common.UI.ImageList.ImageList();
			bool anyDrawn = false;
			foreach (int side in new[] { 16, 20, 24, 32 })
			{
				Bitmap bitmap = Draw(emoji, side, out bool drawn);
				anyDrawn |= drawn;
				list.AddImageCustomSize(bitmap, new Size(side, side));
			}
			if (!anyDrawn)
			{
				list.Dispose();
				list = null;
			}
			cache[emoji] = list;
			return list;
		}
	}

	private static Bitmap Draw(string emoji, int side, out bool drawn)
	{
		var bitmap = new Bitmap(side, side);
		using (var g = Graphics.FromImage(bitmap))
		{
			g.TextRenderingHint = TextRenderingHint.AntiAlias;
			using var font = new Font(FontFamily.GenericSansSerif, side * 0.6f, FontStyle.Regular, GraphicsUnit.Pixel);
			using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			g.DrawString(emoji, font, Brushes.Black, new RectangleF(0, 0, side, side), format);
		}
		drawn = false;
		for (int y = 0; y < side && !drawn; y++)
			for (int x = 0; x < side && !drawn; x++)
				drawn = bitmap.GetPixel(x, y).A != 0;
		return bitmap;
	}
}
