using System.Collections.ObjectModel;

namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// The child nodes of a node, or the root nodes of a <see cref="ControlTreeView"/>. A node added
/// here is taken out of the collection it was in before.
/// </summary>
public class TreeNodeCollection : Collection<TreeNode>
{
	private readonly TreeNode? ownerNode;
	private readonly ControlTreeView? ownerTree;

	internal TreeNodeCollection(TreeNode ownerNode)
	{
		this.ownerNode = ownerNode;
	}

	internal TreeNodeCollection(ControlTreeView ownerTree)
	{
		this.ownerTree = ownerTree;
	}

	private ControlTreeView? Tree => ownerTree ?? ownerNode?.TreeView;

	/// <summary>
	/// Adds a node with the text and returns it.
	/// </summary>
	public TreeNode Add(string text)
	{
		var node = new TreeNode(text);
		Add(node);
		return node;
	}

	protected override void InsertItem(int index, TreeNode item)
	{
		if (item == null)
			throw new ArgumentNullException(nameof(item));
		if (item.OwnerCollection != null)
		{
			int oldIndex = item.OwnerCollection.IndexOf(item);
			if (item.OwnerCollection == this && oldIndex < index)
				index--;
			item.OwnerCollection.RemoveAt(oldIndex);
		}
		base.InsertItem(Math.Min(index, Count), item);
		item.Attach(this, ownerNode, Tree);
		Tree?.OnNodesChanged();
	}

	protected override void SetItem(int index, TreeNode item)
	{
		RemoveAt(index);
		InsertItem(index, item);
	}

	protected override void RemoveItem(int index)
	{
		var node = this[index];
		base.RemoveItem(index);
		var tree = Tree;
		node.Attach(null, null, null);
		tree?.OnNodeRemoved(node);
	}

	protected override void ClearItems()
	{
		var tree = Tree;
		var nodes = this.ToList();
		base.ClearItems();
		foreach (var node in nodes)
		{
			node.Attach(null, null, null);
			tree?.OnNodeRemoved(node);
		}
	}
}
