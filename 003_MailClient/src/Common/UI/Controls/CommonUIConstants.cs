using System.Windows.Forms;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Layout constants shared by the forms (unscaled, in 96 DPI pixels).
/// </summary>
public static class CommonUIConstants
{
	/// <summary>
	/// The margin that a control gets by default (the Windows Forms default of 3 on each side).
	/// </summary>
	public static readonly Padding DefaultControlMargin = new Padding(3);
}
