using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Categories;
using MailClient.Common.UI;

namespace MailClient.UI.Controls.Mail;

/// <summary>
/// Draws the categories (tags) of an item in a list cell: as chips with their names, or in the
/// compact form as small coloured squares.
/// </summary>
public static class CategoryPaintUtils
{
	private const int ChipPadding = 4;
	private const int ChipSpacing = 3;
	private const int CompactSize = 8;
	private const int CompactSpacing = 2;

	/// <summary>
	/// The width of the chips of the categories (text widths are kept in the cache).
	/// </summary>
	public static int GetTotalCategoryWidth(IEnumerable<CategoryItem> categories, Font font, SizeF scaleFactor, Dictionary<string, int> cachedStringWidths)
	{
		int width = 0;
		foreach (CategoryItem category in categories)
		{
			if (width > 0)
				width += ScaleUtils.Scale(scaleFactor, ChipSpacing);
			width += GetChipWidth(category, font, scaleFactor, cachedStringWidths);
		}
		return width;
	}

	/// <summary>
	/// The width of the compact squares of the categories.
	/// </summary>
	public static int GetTotalCategoryCompactWidth(IEnumerable<CategoryItem> categories, SizeF scaleFactor)
	{
		int count = categories.Count();
		if (count == 0)
			return 0;
		return count * ScaleUtils.Scale(scaleFactor, CompactSize) + (count - 1) * ScaleUtils.Scale(scaleFactor, CompactSpacing);
	}

	/// <summary>
	/// Draws the categories from the left of the bounds, centred vertically.
	/// </summary>
	public static void DrawCategories(Graphics graphics, Rectangle bounds, IEnumerable<CategoryItem> categories, Font font, Dictionary<string, int> cachedStringWidths, SizeF scaleFactor, Pen foregroundPen, bool compact)
	{
		SmoothingMode oldMode = graphics.SmoothingMode;
		graphics.SmoothingMode = SmoothingMode.AntiAlias;
		try
		{
			int x = bounds.Left;
			if (compact)
			{
				int size = ScaleUtils.Scale(scaleFactor, CompactSize);
				int y = bounds.Top + (bounds.Height - size) / 2;
				foreach (CategoryItem category in categories)
				{
					if (x + size > bounds.Right)
						break;
					var square = new Rectangle(x, y, size, size);
					using (var brush = new SolidBrush(GetColor(category)))
						graphics.FillRectangle(brush, square);
					x += size + ScaleUtils.Scale(scaleFactor, CompactSpacing);
				}
				return;
			}

			int height = Math.Min(bounds.Height, font.Height + ScaleUtils.Scale(scaleFactor, 2));
			int top = bounds.Top + (bounds.Height - height) / 2;
			foreach (CategoryItem category in categories)
			{
				int width = GetChipWidth(category, font, scaleFactor, cachedStringWidths);
				if (x + width > bounds.Right)
					break;
				var chip = new Rectangle(x, top, width, height);
				Color color = GetColor(category);
				using (GraphicsPath path = RoundedRectangle(chip, Math.Max(2, height / 2)))
				{
					using (var brush = new SolidBrush(Color.FromArgb(60, color)))
						graphics.FillPath(brush, path);
					using (var pen = new Pen(color))
						graphics.DrawPath(pen, path);
				}
				TextRenderer.DrawText(graphics, category.DisplayName, font, chip, foregroundPen?.Color ?? SystemColors.ControlText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding | TextFormatFlags.PreserveGraphicsClipping);
				x += width + ScaleUtils.Scale(scaleFactor, ChipSpacing);
			}
		}
		finally
		{
			graphics.SmoothingMode = oldMode;
		}
	}

	private static int GetChipWidth(CategoryItem category, Font font, SizeF scaleFactor, Dictionary<string, int> cachedStringWidths)
	{
		string key = font.Name + "|" + font.Size + "|" + category.DisplayName;
		if (cachedStringWidths == null || !cachedStringWidths.TryGetValue(key, out int textWidth))
		{
			textWidth = TextRenderer.MeasureText(category.DisplayName, font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width;
			if (cachedStringWidths != null)
				cachedStringWidths[key] = textWidth;
		}
		return textWidth + 2 * ScaleUtils.Scale(scaleFactor, ChipPadding);
	}

	private static Color GetColor(CategoryItem category)
	{
		return category.TryGetDrawingColor(out Color color) ? color : SystemColors.GrayText;
	}

	private static GraphicsPath RoundedRectangle(Rectangle bounds, int radius)
	{
		int diameter = Math.Min(radius * 2, Math.Min(bounds.Width, bounds.Height));
		var path = new GraphicsPath();
		path.AddArc(bounds.Left, bounds.Top, diameter, diameter, 180, 90);
		path.AddArc(bounds.Right - diameter, bounds.Top, diameter, diameter, 270, 90);
		path.AddArc(bounds.Right - diameter, bounds.Bottom - diameter, diameter, diameter, 0, 90);
		path.AddArc(bounds.Left, bounds.Bottom - diameter, diameter, diameter, 90, 90);
		path.CloseFigure();
		return path;
	}
}
