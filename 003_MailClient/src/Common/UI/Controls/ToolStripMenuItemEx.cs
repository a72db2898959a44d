using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Menu item whose image comes from a multi-resolution image list, picked for the menu's image
/// size (and, on the macOS menu bar, handed over as a template image).
/// </summary>
public class ToolStripMenuItemEx : ToolStripMenuItem
{
	private ImageList.ImageList imageList;
	private bool imageFromList;

	public ToolStripMenuItemEx()
	{
	}

	public ToolStripMenuItemEx(string text) : base(text)
	{
	}

	public ToolStripMenuItemEx(string text, Image image, EventHandler onClick) : base(text, image, onClick)
	{
	}

	[DefaultValue(null)]
	public ImageList.ImageList ImageList
	{
		get => imageList;
		set
		{
			imageList = value;
			UpdateImage();
		}
	}

	[Browsable(false)]
	public bool HasImageList => imageList != null;

	/// <summary>
	/// Whether the native menu may draw the image as a template (recolored to the menu's text
	/// color); false for images whose own colors matter.
	/// </summary>
	[DefaultValue(true)]
	public bool CanUseImageAsTemplate { get; set; } = true;

	/// <summary>
	/// Whether the image from the list may be drawn inverted when the menu is dark.
	/// </summary>
	[DefaultValue(false)]
	public bool AllowImageInvert
	{
		get => allowImageInvert;
		set
		{
			allowImageInvert = value;
			UpdateImage();
		}
	}
	private bool allowImageInvert;

	protected override void OnOwnerChanged(EventArgs e)
	{
		base.OnOwnerChanged(e);
		UpdateImage();
	}

	private void UpdateImage()
	{
		Size size = Owner?.ImageScalingSize ?? new Size(16, 16);
		bool inverted = allowImageInvert && imageList != null && Owner != null && Owner.BackColor.GetBrightness() < 0.5f;
		Image image = inverted ? imageList!.GetSuitableImageForSize(size, true) : ImageListImages.GetImage(imageList, size);
		if (image != null)
		{
			Image = image;
			imageFromList = true;
		}
		else if (imageFromList)
		{
			// The image came from the previous list, so it goes with it.
			Image = null;
			imageFromList = false;
		}
	}
}
