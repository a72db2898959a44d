using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Storage.Application;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using TreeNodeCollection = MailClient.Common.UI.Controls.ControlTreeView.TreeNodeCollection;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The common part of the left-hand folder trees (mail, calendar, contacts, tasks, notes, chat):
/// a tree view whose nodes stand for folders, the folder selection and check events, and the
/// remembered expanded nodes.
/// </summary>
public partial class ControlFoldersBase
{
	protected ControlTreeView treeView;

	/// <summary>
	/// The settings keys (GetNodeSettingsKey) of the nodes that are expanded; a node added later
	/// with such a key is expanded again.
	/// </summary>
	protected HashSet<string> expandPaths = new HashSet<string>(StringComparer.Ordinal);

	/// <summary>
	/// True once the nodes have been built.
	/// </summary>
	protected bool nodesLoaded;

	private FolderType defaultFolderType = FolderType.Mail;
	private bool selectingByMouse;
	private Point dragStart = Point.Empty;
	private TreeNode? dragNode;

	public ControlFoldersBase()
	{
		treeView = new ControlTreeView
		{
			Name = nameof(treeView),
			Dock = DockStyle.Fill,
		};
		treeView.NodeSelected += TreeView_NodeSelected;
		treeView.NodeClicked += TreeView_NodeClicked;
		treeView.NodeCheckedChanged += TreeView_NodeCheckedChanged;
		treeView.NodeExpanding += TreeView_NodeExpanding;
		treeView.MouseDown += TreeView_MouseDown;
		treeView.MouseMove += TreeView_MouseMove;
		treeView.MouseUp += TreeView_MouseUp;
		Controls.Add(treeView);
	}

	/// <summary>
	/// The tree view that shows the folders.
	/// </summary>
	[Browsable(false)]
	public ControlTreeView TreeView => treeView;

	public bool HideSelection
	{
		get => treeView.HideSelection;
		set => treeView.HideSelection = value;
	}

	/// <summary>
	/// The kind of folders the tree is about (e.g. FolderType.Contact for the contact folders).
	/// </summary>
	[DefaultValue(FolderType.Mail)]
	public FolderType DefaultFolderType
	{
		get => defaultFolderType;
		set => defaultFolderType = value;
	}

	/// <summary>
	/// The folder of the selected node, or null when no folder node is selected.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public virtual Folder? SelectedFolder
	{
		get => (treeView.SelectedNode as FolderTreeNode)?.Folder;
		set
		{
			if (value == null)
			{
				treeView.SelectedNode = null;
				return;
			}
			ForceLoadNodes(false);
			FolderTreeNode? node = GetNodeFromFolder(value);
			if (node != null)
			{
				ExpandParents(node);
				treeView.SelectedNode = node;
			}
		}
	}

	/// <summary>
	/// The path of the selected folder as it is stored in the settings (see GetFolderFromVirtualPath).
	/// </summary>
	[Browsable(false)]
	public string? SelectedFolderVirtualPath => SelectedFolder == null ? null : GetVirtualPath(SelectedFolder);

	/// <summary>
	/// All folders shown in the tree.
	/// </summary>
	[Browsable(false)]
	public virtual IEnumerable<Folder> Folders => EnumerateNodes(treeView.Nodes).OfType<FolderTreeNode>().Select(n => n.Folder);

	/// <summary>
	/// The folders whose nodes are checked.
	/// </summary>
	[Browsable(false)]
	public IEnumerable<Folder> CheckedFolders => EnumerateNodes(treeView.Nodes).OfType<FolderTreeNode>().Where(n => n.Checked).Select(n => n.Folder).ToList();

	/// <summary>
	/// Raised before a folder gets selected.
	/// </summary>
	public event EventHandler<FolderChangeEventArgs>? FolderSelecting;

	/// <summary>
	/// Raised after a folder got selected.
	/// </summary>
	public event EventHandler<FolderChangeEventArgs>? FolderSelect;

	/// <summary>
	/// Raised when the already selected folder is clicked again.
	/// </summary>
	public event EventHandler<Folder>? SelectedFolderClicked;

	/// <summary>
	/// Raised when a folder's check box changes.
	/// </summary>
	public event EventHandler<FolderChangeEventArgs>? FolderCheck;

	/// <summary>
	/// Raised when the nodes have been rebuilt (the folders may have changed).
	/// </summary>
	public event EventHandler<EventArgs>? FoldersReset;

	/// <summary>
	/// Builds the nodes if they are not built yet; reload rebuilds them anyway.
	/// </summary>
	public void ForceLoadNodes(bool reload)
	{
		if (nodesLoaded && !reload)
			return;
		LoadNodes();
	}

	/// <summary>
	/// Rebuilds the nodes, keeping the selected folder and the expanded nodes.
	/// </summary>
	public virtual void ReloadNodes()
	{
		LoadNodes();
	}

	private void LoadNodes()
	{
		Folder? selected = SelectedFolder;
		RememberExpandedNodes();
		treeView.BeginUpdate();
		try
		{
			treeView.Nodes.Clear();
			BuildNodes();
			nodesLoaded = true;
			foreach (TreeNode node in EnumerateNodes(treeView.Nodes).ToList())
			{
				string? key = GetNodeSettingsKey(node);
				if (key != null && expandPaths.Contains(key) && node.Nodes.Count > 0)
					node.Expand();
			}
		}
		finally
		{
			treeView.EndUpdate();
		}

		if (selected != null && GetNodeFromFolder(selected) is FolderTreeNode node2)
			treeView.SelectedNode = node2;
		OnFoldersReset(EventArgs.Empty);
	}

	/// <summary>
	/// Adds the nodes of the tree; called with an empty tree.
	/// </summary>
	protected virtual void BuildNodes()
	{
	}

	/// <summary>
	/// The node of the folder, or null when the folder is not shown.
	/// </summary>
	public virtual FolderTreeNode? GetNodeFromFolder(Folder folder)
	{
		return EnumerateNodes(treeView.Nodes).OfType<FolderTreeNode>().FirstOrDefault(n => n.Folder == folder);
	}

	/// <summary>
	/// Selects the folder; when it is null or not shown, the default folder is selected.
	/// </summary>
	public virtual void SelectFolderOrDefault(Folder? folder, bool favorites = false)
	{
		ForceLoadNodes(false);
		if (folder != null && GetNodeFromFolder(folder) != null)
			SelectedFolder = folder;
		else
			SelectDefaultFolder();
	}

	/// <summary>
	/// Selects the folder the tree starts with: the first folder node.
	/// </summary>
	public virtual void SelectDefaultFolder()
	{
		ForceLoadNodes(false);
		FolderTreeNode? first = EnumerateNodes(treeView.Nodes).OfType<FolderTreeNode>()
			.FirstOrDefault(n => (n.Folder.Type & DefaultFolderType) != 0) ?? EnumerateNodes(treeView.Nodes).OfType<FolderTreeNode>().FirstOrDefault();
		if (first != null)
		{
			ExpandParents(first);
			treeView.SelectedNode = first;
		}
	}

	/// <summary>
	/// The folder whose virtual path (SelectedFolderVirtualPath) is given, or null.
	/// </summary>
	public virtual Folder? GetFolderFromVirtualPath(string? virtualPath)
	{
		if (string.IsNullOrEmpty(virtualPath))
			return null;
		ForceLoadNodes(false);
		return Folders.FirstOrDefault(f => GetVirtualPath(f) == virtualPath);
	}

	/// <summary>
	/// The account and the folder path, so that folders of different accounts with the same path
	/// stay apart.
	/// </summary>
	protected virtual string GetVirtualPath(Folder folder)
	{
		return (folder.AccountId ?? string.Empty) + "|" + folder.Path;
	}

	/// <summary>
	/// The key under which the expanded state of the node is kept; null when it is not kept.
	/// </summary>
	protected virtual string? GetNodeSettingsKey(TreeNode node)
	{
		if (node is FolderTreeNode folderNode)
			return GetVirtualPath(folderNode.Folder);
		TreeNode? parent = node.Parent;
		return parent == null ? node.Text : GetNodeSettingsKey(parent) + "/" + node.Text;
	}

	/// <summary>
	/// Called when the user starts to drag a node.
	/// </summary>
	protected virtual void StartDrag(TreeNodeDragEventArgs e)
	{
	}

	/// <summary>
	/// True for the nodes that stand for an account (the top level of the tree).
	/// </summary>
	protected virtual bool IsAccountRootNode(TreeNode node)
	{
		return node.Parent == null;
	}

	/// <summary>
	/// True when node may be moved before targetNode (the user reorders the accounts).
	/// </summary>
	protected virtual bool AllowNodeReorder(TreeNode node, TreeNode targetNode)
	{
		return IsAccountRootNode(node) && IsAccountRootNode(targetNode);
	}

	/// <summary>
	/// Called when the order of an account among the others changed.
	/// </summary>
	protected virtual void OnAccountPriorityChanged(IAccountWithFolder account)
	{
		FolderTreeNode? node = treeView.Nodes.OfType<FolderTreeNode>().FirstOrDefault(n => n.Folder.Account == account);
		if (node != null)
			ResortNode(node);
	}

	/// <summary>
	/// Moves the node to its place among its siblings (by Priority of folder nodes, then text).
	/// </summary>
	protected void ResortNode(TreeNode node)
	{
		TreeNodeCollection siblings = node.Parent?.Nodes ?? treeView.Nodes;
		bool selected = treeView.SelectedNode == node;
		siblings.Remove(node);
		int index = 0;
		while (index < siblings.Count && CompareNodes(siblings[index], node) <= 0)
			index++;
		siblings.Insert(index, node);
		if (selected)
			treeView.SelectedNode = node;
	}

	/// <summary>
	/// Orders folder nodes by Priority and then by text; other nodes keep their place after them.
	/// </summary>
	protected virtual int CompareNodes(TreeNode a, TreeNode b)
	{
		int priorityA = (a as FolderTreeNode)?.Priority ?? int.MaxValue;
		int priorityB = (b as FolderTreeNode)?.Priority ?? int.MaxValue;
		if (priorityA != priorityB)
			return priorityA.CompareTo(priorityB);
		return string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase);
	}

	protected virtual void OnFolderSelecting(FolderChangeEventArgs e) => FolderSelecting?.Invoke(this, e);

	protected virtual void OnFolderSelect(FolderChangeEventArgs e) => FolderSelect?.Invoke(this, e);

	protected virtual void OnFolderCheck(FolderChangeEventArgs e) => FolderCheck?.Invoke(this, e);

	protected virtual void OnFoldersReset(EventArgs e) => FoldersReset?.Invoke(this, e);

	protected virtual void OnSelectedFolderClicked(Folder folder) => SelectedFolderClicked?.Invoke(this, folder);

	/// <summary>
	/// Every node of the collection and of its subtrees, parents before children.
	/// </summary>
	protected static IEnumerable<TreeNode> EnumerateNodes(TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			yield return node;
			foreach (TreeNode child in EnumerateNodes(node.Nodes))
				yield return child;
		}
	}

	protected static void ExpandParents(TreeNode node)
	{
		for (TreeNode? parent = node.Parent; parent != null; parent = parent.Parent)
			parent.Expand();
	}

	private void RememberExpandedNodes()
	{
		foreach (TreeNode node in EnumerateNodes(treeView.Nodes))
		{
			string? key = GetNodeSettingsKey(node);
			if (key == null)
				continue;
			if (node.IsExpanded)
				expandPaths.Add(key);
			else if (node.Nodes.Count > 0)
				expandPaths.Remove(key);
		}
	}

	private void TreeView_NodeExpanding(object? sender, MailClient.Common.UI.Controls.ControlTreeView.TreeViewCancelEventArgs e)
	{
		if (!e.Cancel && e.Node != null && GetNodeSettingsKey(e.Node) is string key)
			expandPaths.Add(key);
	}

	private void TreeView_NodeSelected(object? sender, TreeViewNodeSelectedEventArgs e)
	{
		Folder? folder = (e.Node as FolderTreeNode)?.Folder;
		var args = new FolderChangeEventArgs(folder, (e.Node as FolderTreeNode)?.Checked ?? false, selectingByMouse, true);
		OnFolderSelecting(args);
		OnFolderSelect(args);
	}

	private void TreeView_NodeClicked(object? sender, MailClient.Common.UI.Controls.ControlTreeView.TreeViewCancelEventArgs e)
	{
		if (e.Node is FolderTreeNode node && node == treeView.SelectedNode)
			OnSelectedFolderClicked(node.Folder);
	}

	private void TreeView_NodeCheckedChanged(object? sender, TreeNodeEventArgs e)
	{
		if (e.Node is FolderTreeNode node)
			OnFolderCheck(new FolderChangeEventArgs(node.Folder, node.Checked, selectingByMouse, false));
	}

	private void TreeView_MouseDown(object? sender, MouseEventArgs e)
	{
		selectingByMouse = true;
		dragNode = e.Button == MouseButtons.Left ? treeView.GetNodeAtPoint(e.Location) : null;
		dragStart = e.Location;
	}

	private void TreeView_MouseMove(object? sender, MouseEventArgs e)
	{
		if (dragNode == null || e.Button != MouseButtons.Left)
			return;
		Size dragSize = SystemInformation.DragSize;
		if (Math.Abs(e.X - dragStart.X) > dragSize.Width / 2 || Math.Abs(e.Y - dragStart.Y) > dragSize.Height / 2)
		{
			TreeNode node = dragNode;
			dragNode = null;
			StartDrag(new TreeNodeDragEventArgs(node));
		}
	}

	private void TreeView_MouseUp(object? sender, MouseEventArgs e)
	{
		dragNode = null;
		selectingByMouse = false;
	}
}
