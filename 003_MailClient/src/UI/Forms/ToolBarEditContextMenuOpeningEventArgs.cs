using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// The context menu of a tool bar item is opening while the tool bar is edited; the handler says
/// whether the item may be removed.
/// </summary>
public class ToolBarEditContextMenuOpeningEventArgs : EventArgs
{
	public ToolBarEditContextMenuOpeningEventArgs(ToolStripItem toolStripItem)
	{
		ToolStripItem = toolStripItem;
	}

	public ToolStripItem ToolStripItem { get; }

	/// <summary>Whether "remove" is offered for the item.</summary>
	public bool RemoveButtonEnabled { get; set; } = true;
}
