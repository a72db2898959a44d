namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// Arguments of the events of a <see cref="ControlTreeView"/> about one node.
/// </summary>
public class TreeNodeEventArgs : EventArgs
{
	public TreeNodeEventArgs(TreeNode node)
	{
		Node = node;
	}

	public TreeNode Node { get; }
}
