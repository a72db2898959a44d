using System.Drawing;

namespace MailClient.UI.Forms;

/// <summary>
/// The grey tick picture of the shared image resources, for the forms that name it on its own
/// (<c>TickGray.GetSuitableImageForSize(...)</c>).
/// </summary>
public static class TickGray
{
	/// <summary>The grey tick in the size that fits <paramref name="size"/> best (colours inverted for dark backgrounds when asked).</summary>
	public static Image? GetSuitableImageForSize(Size size, bool inverted)
	{
		return MailClient.MultiResImageResources.TickGray.GetSuitableImageForSize(size, inverted);
	}
}
