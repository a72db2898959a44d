namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// Arguments of <see cref="ControlTreeView.NodeSelected"/>.
/// </summary>
public class TreeViewNodeSelectedEventArgs : EventArgs
{
	public TreeViewNodeSelectedEventArgs(TreeNode? node)
	{
		Node = node;
	}

	/// <summary>
	/// The selected node, or null when no node is selected any more.
	/// </summary>
	public TreeNode? Node { get; }
}
