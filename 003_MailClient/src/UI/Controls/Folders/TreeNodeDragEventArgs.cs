using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The user started dragging a node of a folder tree.
/// </summary>
public class TreeNodeDragEventArgs : EventArgs
{
	public TreeNodeDragEventArgs(TreeNode node)
	{
		Node = node;
	}

	public TreeNode Node { get; }
}
