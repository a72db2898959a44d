namespace MailClient.Common.UI.Controls.ControlToolStrip;

/// <summary>
/// Raised before a tool strip opens its context menu; SelectedItem is the item under the mouse
/// (null over empty space).
/// </summary>
public class BeforeContextMenuOpenEventArgs : EventArgs
{
	public BeforeContextMenuOpenEventArgs(ToolStripItem selectedItem)
	{
		SelectedItem = selectedItem;
	}

	public ToolStripItem SelectedItem { get; }
}
