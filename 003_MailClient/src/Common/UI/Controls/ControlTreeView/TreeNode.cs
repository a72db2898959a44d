using System.Drawing;

namespace MailClient.Common.UI.Controls.ControlTreeView;

/// <summary>
/// A node of a <see cref="ControlTreeView"/>: a text with an optional check box and image, and
/// child nodes shown when it is expanded.
/// </summary>
public class TreeNode
{
	private string text = string.Empty;
	private bool isChecked;
	private bool isExpanded;
	private bool showCheckbox = true;
	private int imageIndex = -1;
	private int selectedImageIndex = -1;

	private TreeNodeCollection nodes;

	public TreeNode()
	{
		nodes = new TreeNodeCollection(this);
	}

	public TreeNode(string text)
		: this()
	{
		this.text = text ?? string.Empty;
	}

	public string Text
	{
		get => text;
		set
		{
			text = value ?? string.Empty;
			TreeView?.OnNodeChanged(this, true);
		}
	}

	/// <summary>
	/// The key of the node (not shown).
	/// </summary>
	public string Name { get; set; } = string.Empty;

	public object? Tag { get; set; }

	public TreeNodeCollection Nodes => nodes;

	/// <summary>
	/// The parent node, or null for a root node or a node not in a tree.
	/// </summary>
	public TreeNode? Parent { get; private set; }

	/// <summary>
	/// The tree the node is shown in, or null.
	/// </summary>
	internal ControlTreeView? TreeView { get; private set; }

	internal TreeNodeCollection? OwnerCollection { get; private set; }

	/// <summary>
	/// Depth of the node: 0 for a root node.
	/// </summary>
	internal int Level => Parent == null ? 0 : Parent.Level + 1;

	/// <summary>
	/// Whether the check box is ticked. A change raises the tree's NodeCheckedChanged.
	/// </summary>
	public bool Checked
	{
		get => isChecked;
		set
		{
			if (isChecked == value)
				return;
			isChecked = value;
			TreeView?.OnNodeCheckedChanged(this);
		}
	}

	/// <summary>
	/// Whether the node has a check box when the tree shows check boxes.
	/// </summary>
	public bool ShowCheckbox
	{
		get => showCheckbox;
		set
		{
			showCheckbox = value;
			TreeView?.OnNodeChanged(this, false);
		}
	}

	/// <summary>
	/// Index of the node's image in the tree's image list, or -1.
	/// </summary>
	public int ImageIndex
	{
		get => imageIndex;
		set
		{
			imageIndex = value;
			TreeView?.OnNodeChanged(this, false);
		}
	}

	/// <summary>
	/// Index of the image shown while the node is selected, or -1 for <see cref="ImageIndex"/>.
	/// </summary>
	public int SelectedImageIndex
	{
		get => selectedImageIndex;
		set
		{
			selectedImageIndex = value;
			TreeView?.OnNodeChanged(this, false);
		}
	}

	internal bool IsExpanded => isExpanded;

	/// <summary>
	/// The rectangle of the node's row in the tree's client coordinates; empty when it is not
	/// shown.
	/// </summary>
	public Rectangle Bounds => TreeView?.GetNodeBounds(this) ?? Rectangle.Empty;

	/// <summary>
	/// Scrolls the tree so that the node's row is shown.
	/// </summary>
	public void EnsureVisible()
	{
		TreeView?.EnsureVisible(this);
	}

	/// <summary>
	/// Shows the child nodes (and the parents, so the node itself is shown). The tree's
	/// NodeExpanding comes first and may cancel it.
	/// </summary>
	public void Expand()
	{
		Parent?.ExpandParents();
		if (isExpanded)
			return;
		if (TreeView != null && !TreeView.OnNodeExpanding(this))
			return;
		isExpanded = true;
		TreeView?.OnNodesChanged();
	}

	private void ExpandParents()
	{
		Parent?.ExpandParents();
		if (!isExpanded)
		{
			isExpanded = true;
			TreeView?.OnNodesChanged();
		}
	}

	internal void Collapse()
	{
		if (!isExpanded)
			return;
		isExpanded = false;
		TreeView?.OnNodesChanged();
	}

	/// <summary>
	/// Expands the node and all nodes below it.
	/// </summary>
	internal void ExpandAll()
	{
		Expand();
		foreach (var node in Nodes)
			node.ExpandAll();
	}

	/// <summary>
	/// Takes the node out of its parent (or the tree).
	/// </summary>
	public void Remove()
	{
		OwnerCollection?.Remove(this);
	}

	/// <summary>
	/// The node itself or its nearest parent of the type, or null.
	/// </summary>
	public T? FindParentOrSelfWithType<T>()
		where T : class
	{
		for (TreeNode? node = this; node != null; node = node.Parent)
		{
			if (node is T found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// A copy of the node and its child nodes, not in a tree.
	/// </summary>
	public virtual object Clone()
	{
		var clone = (TreeNode)MemberwiseClone();
		clone.Parent = null;
		clone.TreeView = null;
		clone.OwnerCollection = null;
		clone.nodes = new TreeNodeCollection(clone);
		foreach (var child in Nodes)
			clone.Nodes.Add((TreeNode)child.Clone());
		return clone;
	}

	internal void Attach(TreeNodeCollection? collection, TreeNode? parent, ControlTreeView? tree)
	{
		OwnerCollection = collection;
		Parent = parent;
		SetTree(tree);
	}

	private void SetTree(ControlTreeView? tree)
	{
		TreeView = tree;
		foreach (var child in Nodes)
			child.SetTree(tree);
	}
}
