using System.Windows.Forms;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Forms;

/// <summary>
/// A tool bar button and the menu item that stands for it when the button is not on the tool bar.
/// </summary>
public class ToolStripPair
{
	public ToolStripPair(ControlToolStripButton button, ToolStripMenuItem menuItem)
	{
		Button = button;
		MenuItem = menuItem;
	}

	public ControlToolStripButton Button { get; }

	public ToolStripMenuItem MenuItem { get; }
}
