using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Picture box that shows a multi-resolution image list at its own size, aligned, and that can
/// invert or tint the image (for dark themes).
/// </summary>
public class PictureBoxEx : PictureBox
{
	private ImageList.ImageList imageList;
	private ContentAlignment imageAlign = ContentAlignment.MiddleCenter;
	private bool invert;
	private Color? imageTint;

	public PictureBoxEx()
	{
		SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
	}

	[DefaultValue(null)]
	public ImageList.ImageList ImageList
	{
		get => imageList;
		set { imageList = value; Invalidate(); }
	}

	[DefaultValue(ContentAlignment.MiddleCenter)]
	public ContentAlignment ImageAlign
	{
		get => imageAlign;
		set { imageAlign = value; Invalidate(); }
	}

	/// <summary>
	/// Draws the image with inverted colors.
	/// </summary>
	[DefaultValue(false)]
	public bool Invert
	{
		get => invert;
		set { invert = value; Invalidate(); }
	}

	/// <summary>
	/// Draws the image in this single color (keeping its transparency); null keeps its colors.
	/// </summary>
	[DefaultValue(null)]
	public Color? ImageTint
	{
		get => imageTint;
		set { imageTint = value; Invalidate(); }
	}

	protected override void OnPaint(PaintEventArgs pe)
	{
		Image image = Image;
		Size size;
		if (imageList != null)
		{
			int side = Math.Min(ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
			size = new Size(side, side);
			image = ImageListImages.GetImage(imageList, size) ?? image;
		}
		else
			size = image?.Size ?? Size.Empty;

		if (image == null || (!invert && imageTint == null && imageList == null && imageAlign == ContentAlignment.MiddleCenter))
		{
			base.OnPaint(pe);
			return;
		}

		if (SizeMode == PictureBoxSizeMode.Zoom || SizeMode == PictureBoxSizeMode.StretchImage || imageList != null)
		{
			float scale = Math.Min((float)(ClientSize.Width - Padding.Horizontal) / image.Width, (float)(ClientSize.Height - Padding.Vertical) / image.Height);
			if (SizeMode != PictureBoxSizeMode.StretchImage && imageList == null)
				size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
			else if (SizeMode == PictureBoxSizeMode.StretchImage)
				size = new Size(ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
		}
		Rectangle area = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, ClientSize.Height - Padding.Vertical);
		int x = imageAlign switch
		{
			ContentAlignment.TopLeft or ContentAlignment.MiddleLeft or ContentAlignment.BottomLeft => area.Left,
			ContentAlignment.TopRight or ContentAlignment.MiddleRight or ContentAlignment.BottomRight => area.Right - size.Width,
			_ => area.Left + (area.Width - size.Width) / 2,
		};
		int y = imageAlign switch
		{
			ContentAlignment.TopLeft or ContentAlignment.TopCenter or ContentAlignment.TopRight => area.Top,
			ContentAlignment.BottomLeft or ContentAlignment.BottomCenter or ContentAlignment.BottomRight => area.Bottom - size.Height,
			_ => area.Top + (area.Height - size.Height) / 2,
		};
		ImageListImages.Draw(pe.Graphics, image, new Rectangle(x, y, size.Width, size.Height), invert, imageTint, !Enabled);
	}
}
