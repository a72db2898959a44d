using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The button that opens a window's menu (its drop-down holds the menu items).
/// </summary>
public class ControlToolStripButtonMenu : ControlToolStripButton
{
	public ControlToolStripButtonMenu()
	{
		DropDownSplit = false;
	}
}
