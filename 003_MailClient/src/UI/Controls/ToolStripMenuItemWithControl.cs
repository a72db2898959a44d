using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A menu item whose drop-down shows a control (a month calendar to pick a custom date...).
/// </summary>
public class ToolStripMenuItemWithControl : ToolStripMenuItem
{
	public ToolStripMenuItemWithControl(Control control)
	{
		Control = control;
		DropDownItems.Add(new ToolStripControlHost(control) { AutoSize = false, Size = control.Size, Margin = Padding.Empty, Padding = Padding.Empty });
	}

	/// <summary>The control shown in the drop-down.</summary>
	public Control Control { get; }
}
