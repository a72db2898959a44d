namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// Arguments of the events of a <see cref="ControlTreeView"/> whose action (expanding,
/// selecting a clicked node) the handler can cancel.
/// </summary>
public class TreeViewCancelEventArgs : System.ComponentModel.CancelEventArgs
{
	public TreeViewCancelEventArgs(TreeNode node)
	{
		Node = node;
	}

	public TreeNode Node { get; }
}
