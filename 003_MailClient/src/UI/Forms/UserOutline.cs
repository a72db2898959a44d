using System.Drawing;

namespace MailClient.UI.Forms;

/// <summary>
/// The outlined person picture of the shared image resources, for the forms that name it on its
/// own (<c>UserOutline.GetSuitableImageForSize(...)</c>).
/// </summary>
public static class UserOutline
{
	/// <summary>The person outline in the size that fits <paramref name="size"/> best (colours inverted for dark backgrounds when asked).</summary>
	public static Image? GetSuitableImageForSize(Size size, bool inverted)
	{
		return MailClient.MultiResImageResources.UserOutline.GetSuitableImageForSize(size, inverted);
	}
}
