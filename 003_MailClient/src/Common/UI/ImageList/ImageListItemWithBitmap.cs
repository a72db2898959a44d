using System.Drawing;

namespace MailClient.Common.UI.ImageList;

/// <summary>
/// An image given as a bitmap, with its size tag (CustomSize with CustomImageSize for any size).
/// </summary>
public class ImageListItemWithBitmap
{
	public Bitmap Image { get; set; }

	public ImageListSize ImageSize { get; set; }

	public Size CustomImageSize { get; set; }
}
