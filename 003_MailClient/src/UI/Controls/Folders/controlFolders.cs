using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.UI.Folders;
using MailClient.UI.Controls.ToolStripMenuItems;
using TreeNode = MailClient.Common.UI.Controls.ControlTreeView.TreeNode;
using TreeNodeCollection = MailClient.Common.UI.Controls.ControlTreeView.TreeNodeCollection;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The folder tree of the accounts: one root node per account, its folders below. The subclasses
/// show the folders of one kind (contacts, calendars, ...) by setting FilterFolderType and
/// DefaultFolderType, and refine what is shown through the virtual members.
/// </summary>
public class controlFolders : ControlFoldersBase
{
	/// <summary>
	/// The item counts of a folder, as shown in the count balloon.
	/// </summary>
	public class FolderCountInfo
	{
		public FolderCountInfo(FolderCount count)
		{
			Count = count;
		}

		public FolderCount Count { get; }

		public override string ToString() => Count.ToString() ?? string.Empty;
	}

	/// <summary>
	/// Folder to node of every folder shown.
	/// </summary>
	protected readonly Dictionary<Folder, FolderTreeNode> folderToNode = new Dictionary<Folder, FolderTreeNode>();

	protected ContextMenuStripEx menuContext;
	protected ToolStripMenuItemEx menuItem_Context_NewFolder;
	protected ToolStripMenuItemEx menuItem_Context_RenameFolder;
	protected ToolStripMenuItemEx menuItem_Context_DeleteFolder;
	protected ToolStripMenuItemEx menuItem_Context_NewDistributionList;
	protected ToolStripFontColor menuItem_Context_FolderColor;

	private readonly ToolTip countToolTip = new ToolTip();
	private FolderTreeNode? countToolTipNode;
	private bool filterFolderType;
	private bool showCheckboxes;
	private bool accountsSubscribed;

	public controlFolders()
	{
		menuContext = new ContextMenuStripEx();
		menuItem_Context_NewFolder = new ToolStripMenuItemEx { Name = nameof(menuItem_Context_NewFolder), Text = "New Folder..." };
		menuItem_Context_RenameFolder = new ToolStripMenuItemEx { Name = nameof(menuItem_Context_RenameFolder), Text = "Rename Folder" };
		menuItem_Context_DeleteFolder = new ToolStripMenuItemEx { Name = nameof(menuItem_Context_DeleteFolder), Text = "Delete Folder" };
		menuItem_Context_NewDistributionList = new ToolStripMenuItemEx { Name = nameof(menuItem_Context_NewDistributionList), Text = "New Distribution List...", Visible = false };
		menuItem_Context_FolderColor = new ToolStripFontColor { Name = nameof(menuItem_Context_FolderColor), Text = "Folder Color" };
		menuItem_Context_NewFolder.Click += menuItem_Context_NewFolder_Click;
		menuItem_Context_RenameFolder.Click += menuItem_Context_RenameFolder_Click;
		menuItem_Context_DeleteFolder.Click += menuItem_Context_DeleteFolder_Click;
		menuItem_Context_FolderColor.ColorChanged += menuItem_Context_FolderColor_ColorChanged;
		menuContext.Items.AddRange(new ToolStripItem[]
		{
			menuItem_Context_NewFolder,
			menuItem_Context_NewDistributionList,
			menuItem_Context_RenameFolder,
			menuItem_Context_DeleteFolder,
			new ToolStripSeparator(),
			menuItem_Context_FolderColor,
		});
		menuContext.Opening += menuContext_Opening;
		treeView.ContextMenuStrip = menuContext;
		treeView.MouseMove += TreeView_CountMouseMove;
		treeView.MouseLeave += (s, e) => HideCountBalloon();
	}

	/// <summary>
	/// True when only folders of DefaultFolderType (and the folders above them) are shown.
	/// </summary>
	[DefaultValue(false)]
	public bool FilterFolderType
	{
		get => filterFolderType;
		set
		{
			filterFolderType = value;
			if (nodesLoaded)
				ReloadNodes();
		}
	}

	/// <summary>
	/// True when the Trash folders of the local accounts are shown.
	/// </summary>
	[DefaultValue(true)]
	public bool ShowTrashInLocalAccounts { get; set; } = true;

	/// <summary>
	/// True when the account (root) nodes can be selected as folders.
	/// </summary>
	[DefaultValue(true)]
	public bool SelectableAccountFolders { get; set; } = true;

	/// <summary>
	/// True when read-only folders are shown (false hides them, e.g. when choosing a target).
	/// </summary>
	[DefaultValue(true)]
	public bool ShowReadonlyFolders { get; set; } = true;

	/// <summary>
	/// True when the folders get check boxes (to show the items of several folders together).
	/// </summary>
	[DefaultValue(false)]
	public bool ShowCheckboxes
	{
		get => showCheckboxes;
		set
		{
			showCheckboxes = value;
			foreach (FolderTreeNode node in folderToNode.Values)
				SpecializeFolderNode(node);
		}
	}

	/// <summary>
	/// True when the tree is the drop-down of a folder chooser: no context menu, no balloons.
	/// </summary>
	[DefaultValue(false)]
	public bool ComboBoxMode
	{
		get => treeView.ContextMenuStrip == null;
		set => treeView.ContextMenuStrip = value ? null : menuContext;
	}

	/// <summary>
	/// True when folders can be dragged (to move them) and items dropped on them.
	/// </summary>
	[DefaultValue(true)]
	public bool AllowDragDrop
	{
		get => treeView.AllowDrop;
		set => treeView.AllowDrop = value;
	}

	/// <summary>
	/// The kind of items a search started from this tree looks for.
	/// </summary>
	[Browsable(false)]
	public virtual ItemType SearchFolderItemType => ItemType.Mail;

	/// <summary>
	/// The top level nodes of the tree.
	/// </summary>
	protected TreeNodeCollection RootCollection => treeView.Nodes;

	/// <summary>
	/// Raised when a folder node was added to the tree.
	/// </summary>
	public event EventHandler<FolderEventArgs>? FolderAdded;

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);
		SubscribeAccounts();
		ForceLoadNodes(false);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (accountsSubscribed)
				Program.AccountManager.Accounts.CollectionChanged -= Accounts_CollectionChanged;
			foreach (FolderTreeNode node in folderToNode.Values)
				node.Detach();
			countToolTip.Dispose();
		}
		base.Dispose(disposing);
	}

	private void SubscribeAccounts()
	{
		if (accountsSubscribed)
			return;
		Program.AccountManager.Accounts.CollectionChanged += Accounts_CollectionChanged;
		accountsSubscribed = true;
	}

	/// <summary>
	/// Rebuilds the tree when accounts come or go.
	/// </summary>
	protected virtual void Accounts_CollectionChanged(object sender, NotifyCollectionChangedEventArgs<IAccount> e)
	{
		this.SafeBeginInvoke(() => ReloadNodes());
	}

	protected override void BuildNodes()
	{
		foreach (FolderTreeNode node in folderToNode.Values)
			node.Detach();
		folderToNode.Clear();
		LoadRootCollection();
	}

	/// <summary>
	/// Adds the account nodes (and their folders) to RootCollection.
	/// </summary>
	protected virtual void LoadRootCollection()
	{
		int priority = 0;
		foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders)
		{
			Folder? root = account.FolderCache.AccountFolder;
			if (root == null || !ShouldShowAsParent(root))
				continue;
			FolderTreeNode? node = CreateNode(root);
			if (node == null)
				continue;
			node.Priority = priority++;
			RootCollection.Add(node);
		}
	}

	/// <summary>
	/// The node of the folder with the nodes of its subfolders, or null when neither the folder
	/// nor anything below it is shown.
	/// </summary>
	private FolderTreeNode? CreateNode(Folder folder)
	{
		var node = new FolderTreeNode(this, folder);
		foreach (Folder subfolder in folder.Subfolders)
		{
			FolderTreeNode? child = CreateNode(subfolder);
			if (child != null)
				node.Nodes.Add(child);
		}

		bool isRoot = folder.ParentFolder == null;
		if (!ShouldDisplayFolder(folder) && node.Nodes.Count == 0 && !(isRoot && ShouldShowAsParent(folder)))
		{
			node.Detach();
			return null;
		}

		folderToNode[folder] = node;
		SpecializeFolderNode(node);
		OnFolderAdded(new FolderEventArgs(folder));
		return node;
	}

	/// <summary>
	/// True when the folder may be shown as the parent of shown folders, even when it is not
	/// shown for itself.
	/// </summary>
	protected virtual bool ShouldShowAsParent(Folder folder)
	{
		return folder.Visibility != FolderVisibility.Hide;
	}

	/// <summary>
	/// True when the folder itself is shown.
	/// </summary>
	protected virtual bool ShouldDisplayFolder(Folder folder)
	{
		if (folder.Visibility == FolderVisibility.Hide)
			return false;
		if (!ShowReadonlyFolders && folder.IsReadOnly)
			return false;
		if (!ShowTrashInLocalAccounts && folder.SpecialType == SpecialFolderType.Trash && folder.Account == Program.AccountManager.DefaultLocalAccount)
			return false;
		if (FilterFolderType && (folder.Type & DefaultFolderType & FolderType.WithItems) == 0)
			return false;
		return true;
	}

	/// <summary>
	/// Sets up a node for its folder (check box, colour); called again when a folder property
	/// changes.
	/// </summary>
	protected virtual void SpecializeFolderNode(FolderTreeNode folderNode, string changedPropertyName = null)
	{
		if (!ShowCheckboxes)
			folderNode.ShowCheckbox = false;
		treeView.InvalidateNode(folderNode, false);
	}

	/// <summary>
	/// The folder the node stands for, or null for nodes that are not folders or whose folder is
	/// no longer in the tree.
	/// </summary>
	protected Folder? GetFolderForTreeNode(TreeNode node)
	{
		return node is FolderTreeNode folderNode && folderToNode.ContainsKey(folderNode.Folder) ? folderNode.Folder : null;
	}

	public override FolderTreeNode? GetNodeFromFolder(Folder folder)
	{
		return folderToNode.TryGetValue(folder, out FolderTreeNode? node) ? node : base.GetNodeFromFolder(folder);
	}

	public override IEnumerable<Folder> Folders => folderToNode.Keys.ToList();

	/// <summary>
	/// Selects the first folder of DefaultFolderType of the default local account, or any first
	/// folder.
	/// </summary>
	public override void SelectDefaultFolder()
	{
		base.SelectDefaultFolder();
	}

	/// <summary>
	/// Scrolls the selected node into view.
	/// </summary>
	public void EnsureVisible()
	{
		treeView.SelectedNode?.EnsureVisible();
	}

	/// <summary>
	/// The item counts of the node's folder.
	/// </summary>
	protected virtual Task<FolderCountInfo> GetFolderItemCountAsync(FolderTreeNode node)
	{
		Folder folder = node.Folder;
		return Task.Run(() =>
		{
			int count = folder.Type switch
			{
				var t when (t & FolderType.Contact) != 0 => folder.ContactItems.Count,
				var t when (t & FolderType.Event) != 0 => folder.EventItems.Count,
				var t when (t & FolderType.Task) != 0 => folder.TaskItems.Count,
				var t when (t & FolderType.Note) != 0 => folder.NoteItems.Count,
				_ => folder.MailItems.Count,
			};
			return new FolderCountInfo(FolderCount.All(count));
		});
	}

	/// <summary>
	/// True when hovering the node shows a balloon with the item counts of its folder.
	/// </summary>
	protected virtual bool SupportsCountBalloon(FolderTreeNode node)
	{
		return !ComboBoxMode && node.Folder.IsPhysical;
	}

	/// <summary>
	/// The folder (or node) at the screen point, for the telemetry of clicks.
	/// </summary>
	public string TelemetryGetPointDescription(Point screenPoint)
	{
		TreeNode? node = treeView.GetNodeAtPoint(treeView.PointToClient(screenPoint));
		if (node is FolderTreeNode folderNode)
			return folderNode.Folder.SpecialType != SpecialFolderType.None ? folderNode.Folder.SpecialType.ToString() : (folderNode.Folder.ParentFolder == null ? "Account" : "Folder");
		return node == null ? "Empty" : node.GetType().Name;
	}

	protected virtual void OnFolderAdded(FolderEventArgs e)
	{
		FolderAdded?.Invoke(this, e);
	}

	protected override void StartDrag(TreeNodeDragEventArgs e)
	{
		base.StartDrag(e);
		if (AllowDragDrop && e.Node is FolderTreeNode node && node.Folder.IsPhysical && node.Folder.ParentFolder != null)
			DoDragDrop(node.Folder, DragDropEffects.Move);
	}

	private async void TreeView_CountMouseMove(object? sender, MouseEventArgs e)
	{
		var node = treeView.GetNodeAtPoint(e.Location) as FolderTreeNode;
		if (node == countToolTipNode)
			return;
		HideCountBalloon();
		if (node == null || !SupportsCountBalloon(node))
			return;
		countToolTipNode = node;
		FolderCountInfo info;
		try
		{
			info = await GetFolderItemCountAsync(node);
		}
		catch (ObjectDisposedException)
		{
			return;
		}
		if (countToolTipNode == node && !IsDisposed)
			countToolTip.Show(node.Folder.DisplayName + ": " + info, treeView, e.X + 16, e.Y + 16, 3000);
	}

	private void HideCountBalloon()
	{
		countToolTipNode = null;
		countToolTip.Hide(treeView);
	}

	private Folder? ContextFolder => (treeView.SelectedNode as FolderTreeNode)?.Folder;

	private void menuContext_Opening(object? sender, CancelEventArgs e)
	{
		Folder? folder = ContextFolder;
		bool physical = folder != null && folder.IsPhysical;
		menuItem_Context_NewFolder.Enabled = physical && !folder!.IsReadOnly;
		menuItem_Context_RenameFolder.Enabled = menuItem_Context_DeleteFolder.Enabled = physical && folder!.ParentFolder != null && folder.SpecialType == SpecialFolderType.None && !folder.IsReadOnly;
		menuItem_Context_FolderColor.Enabled = folder != null;
		menuItem_Context_FolderColor.Color = folder?.GetColor() ?? Color.Empty;
	}

	private void menuItem_Context_NewFolder_Click(object? sender, EventArgs e)
	{
		Folder? parent = ContextFolder;
		if (parent == null)
			return;
		string? name = AskFolderName(string.Empty);
		if (string.IsNullOrEmpty(name))
			return;
		var folder = new Folder(parent.Account, parent.Type & ~FolderType.Virtual & FolderType.WithItems, name!);
		parent.AddSubfolder(folder);
		ReloadNodes();
		SelectedFolder = folder;
	}

	private void menuItem_Context_RenameFolder_Click(object? sender, EventArgs e)
	{
		Folder? folder = ContextFolder;
		if (folder == null)
			return;
		string? name = AskFolderName(folder.DisplayName);
		if (string.IsNullOrEmpty(name) || name == folder.DisplayName)
			return;
		folder.Rename(name!);
	}

	private void menuItem_Context_DeleteFolder_Click(object? sender, EventArgs e)
	{
		Folder? folder = ContextFolder;
		if (folder == null)
			return;
		if (MailClient.Common.UI.MessageBox.Show(this, string.Format("Delete the folder \"{0}\" and everything in it?", folder.DisplayName), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
			return;
		folder.Delete(CancellationToken.None);
		ReloadNodes();
	}

	private void menuItem_Context_FolderColor_ColorChanged(object? sender, EventArgs e)
	{
		Folder? folder = ContextFolder;
		if (folder == null)
			return;
		Color color = menuItem_Context_FolderColor.Color;
		folder.Color = color.IsEmpty ? null : color.ToArgb();
		if (GetNodeFromFolder(folder) is FolderTreeNode node)
			SpecializeFolderNode(node, nameof(Folder.Color));
	}

	/// <summary>
	/// Asks for a folder name in a small dialog; null when cancelled.
	/// </summary>
	private string? AskFolderName(string name)
	{
		using (var form = new Form { Text = Text, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(320, 80), ShowInTaskbar = false })
		{
			var textBox = new System.Windows.Forms.TextBox { Text = name, Left = 12, Top = 12, Width = 296 };
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 152, Top = 44, Width = 75 };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 233, Top = 44, Width = 75 };
			form.Controls.AddRange(new Control[] { textBox, ok, cancel });
			form.AcceptButton = ok;
			form.CancelButton = cancel;
			return form.ShowDialog(FindForm()) == DialogResult.OK ? textBox.Text.Trim() : null;
		}
	}

	/// <summary>
	/// Expands the category folders (and the nodes above them) and scrolls the first one into view.
	/// </summary>
	public void ShowAndExpandCategoryFolders()
	{
		TreeNode? first = null;
		foreach (var pair in folderToNode)
		{
			if (pair.Key.AssociatedCategoryName == null)
				continue;
			for (TreeNode? parent = pair.Value.Parent; parent != null; parent = parent.Parent)
				parent.Expand();
			pair.Value.Expand();
			first ??= pair.Value;
		}
		first?.EnsureVisible();
	}
}
