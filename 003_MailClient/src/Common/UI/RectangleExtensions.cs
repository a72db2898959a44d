using System.Drawing;

namespace MailClient.Common.UI;

/// <summary>
/// Fitting rectangles into others (images and shapes drawn into an area).
/// </summary>
public static class RectangleExtensions
{
	/// <summary>
	/// The rectangle scaled (up or down, keeping its proportions) to the largest size that fits
	/// the area; its location stays.
	/// </summary>
	public static RectangleF ResizeToFit(this RectangleF rectangle, RectangleF area)
	{
		if (rectangle.Width <= 0 || rectangle.Height <= 0)
			return new RectangleF(rectangle.Location, SizeF.Empty);
		float scale = Math.Min(area.Width / rectangle.Width, area.Height / rectangle.Height);
		return new RectangleF(rectangle.Location, new SizeF(rectangle.Width * scale, rectangle.Height * scale));
	}

	public static Rectangle ResizeToFit(this Rectangle rectangle, Rectangle area) => Rectangle.Round(ResizeToFit((RectangleF)rectangle, area));

	/// <summary>
	/// The rectangle moved to the middle of the area.
	/// </summary>
	public static RectangleF Center(this RectangleF rectangle, RectangleF area) =>
		new RectangleF(area.X + (area.Width - rectangle.Width) / 2, area.Y + (area.Height - rectangle.Height) / 2, rectangle.Width, rectangle.Height);

	public static Rectangle Center(this Rectangle rectangle, Rectangle area) =>
		new Rectangle(area.X + (area.Width - rectangle.Width) / 2, area.Y + (area.Height - rectangle.Height) / 2, rectangle.Width, rectangle.Height);
}
