using System.Drawing;

namespace MailClient.UI.Controls;

/// <summary>
/// An image card of ControlItemCardsWithImage under its short name.
/// </summary>
public class ImageWithTag : ControlItemCardsWithImage.ImageWithTag
{
	public ImageWithTag(Image? image, string text, object? tag)
		: base(image, text, tag)
	{
	}
}
