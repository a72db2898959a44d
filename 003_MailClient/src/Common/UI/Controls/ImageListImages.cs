using System.Drawing;
using System.Drawing.Imaging;
using MailClient.Common.UI.ImageList;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Drawing of the multi-resolution image lists that the controls of this namespace show.
/// </summary>
internal static class ImageListImages
{
	/// <summary>
	/// The image of the list that suits the given size, or null. The image list (area E) does
	/// not yet give out its images, so no image is found until it does.
	/// </summary>
	public static Image GetImage(ImageList.ImageList list, Size size)
	{
		// Stays null until MailClient.Common.UI.ImageList.ImageList can return the image of a
		// size (GetSuitableImageForSize); then this returns list.GetSuitableImageForSize(size).
		return null;
	}

	/// <summary>
	/// Draws the image into the bounds, with its colors inverted and/or tinted when asked.
	/// </summary>
	public static void Draw(Graphics graphics, Image image, Rectangle bounds, bool invert, Color? tint, bool disabled)
	{
		if (image == null)
			return;
		if (!invert && tint == null && !disabled)
		{
			graphics.DrawImage(image, bounds);
			return;
		}

		ColorMatrix matrix = new ColorMatrix();
		if (tint is Color color)
		{
			// Every pixel takes the tint's color and keeps its own alpha.
			matrix = new ColorMatrix(new[]
			{
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 },
			});
		}
		else if (invert)
		{
			matrix = new ColorMatrix(new[]
			{
				new float[] { -1, 0, 0, 0, 0 },
				new float[] { 0, -1, 0, 0, 0 },
				new float[] { 0, 0, -1, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 1, 1, 1, 0, 1 },
			});
		}
		if (disabled)
			matrix.Matrix33 *= 0.4f;

		using (ImageAttributes attributes = new ImageAttributes())
		{
			attributes.SetColorMatrix(matrix);
			graphics.DrawImage(image, bounds, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
		}
	}
}

/// <summary>
/// The DPI scale of a control (1 at 96 DPI), for sizes given in 96 DPI pixels.
/// </summary>
internal static class ControlScaling
{
	public static float Factor(System.Windows.Forms.Control control)
	{
		if (control == null || !control.IsHandleCreated)
			return 1f;
		using (Graphics graphics = control.CreateGraphics())
			return graphics.DpiX / 96f;
	}

	public static int Scale(System.Windows.Forms.Control control, int value)
	{
		return (int)Math.Round(value * Factor(control));
	}
}
