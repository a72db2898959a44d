using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlToolStrip.Colors;

/// <summary>
/// The colors of menus and drop-downs.
/// </summary>
public class MenuColors
{
	public Color MenuBorder { get; set; } = SystemColors.ControlDark;
}
