using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms;

/// <summary>
/// Lets the user pick a folder (or, with check boxes, several) from the folder trees of the
/// accounts. Only folders of the requested type can be picked; the others are shown grayed when
/// they lead to such folders. The folders picked last (per kind: mail, calendar, tasks) are
/// remembered for the next picker.
/// </summary>
public class formSelectFolder : Form
{
	/// <summary>How the picker is set up.</summary>
	public class FormSelectFolderOptions
	{
		/// <summary>The folder selected at the start (single selection).</summary>
		public Folder Folder { get; set; }

		/// <summary>The kinds of folder that can be picked.</summary>
		public FolderType FolderType { get; set; } = FolderType.Mail;

		/// <summary>Several folders are picked by check boxes; see <see cref="SelectedFolders"/>.</summary>
		public bool Checkboxes { get; set; }

		/// <summary>With check boxes, checking a folder checks its subfolders too.</summary>
		public bool CheckSubfolders { get; set; }

		/// <summary>Only real folders of the requested kind are offered; without it, virtual
		/// folders of that kind (search folders, ...) are offered as well.</summary>
		public bool DefaultTypeOnly { get; set; }

		/// <summary>The archive account is listed too.</summary>
		public bool ShowArchive { get; set; }

		/// <summary>Folders the user may not change (shared, subscribed) are listed too.</summary>
		public bool ShowReadOnlyAccounts { get; set; }

		/// <summary>The folder's context menu offers to create a subfolder.</summary>
		public bool AllowNewItemContextMenu { get; set; }

		/// <summary>An account itself (its root folder) can be picked.</summary>
		public bool AllowRootAccountSelection { get; set; }
	}

	private readonly FormSelectFolderOptions options;
	private readonly TreeView treeFolders;
	private readonly Button buttonOk;
	private readonly List<Folder> folders = new();
	private bool checking;

	/// <summary>The mail folder picked last, offered first by the next mail folder picker.</summary>
	public static Folder LastSelectedMailFolder { get; set; }

	/// <summary>The calendar folder picked last.</summary>
	public static Folder LastSelectedEventFolder { get; set; }

	/// <summary>The task folder picked last.</summary>
	public static Folder LastSelectedTaskFolder { get; set; }

	public formSelectFolder(Folder folder, FolderType folderType, bool checkboxes = false, bool checkSubfolders = false)
		: this(new FormSelectFolderOptions { Folder = folder, FolderType = folderType, Checkboxes = checkboxes, CheckSubfolders = checkSubfolders })
	{
	}

	public formSelectFolder(FormSelectFolderOptions options)
	{
		this.options = options ?? new FormSelectFolderOptions();

		Text = this.options.Checkboxes ? "Select folders" : "Select folder";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(360, 440);
		MinimumSize = new Size(280, 300);

		treeFolders = new TreeView
		{
			Dock = DockStyle.Fill,
			CheckBoxes = this.options.Checkboxes,
			HideSelection = false,
			FullRowSelect = true,
			ShowLines = true,
		};
		treeFolders.AfterSelect += (s, e) => UpdateOkButton();
		treeFolders.AfterCheck += treeFolders_AfterCheck;
		treeFolders.BeforeCheck += treeFolders_BeforeCheck;
		treeFolders.NodeMouseDoubleClick += treeFolders_NodeMouseDoubleClick;
		treeFolders.NodeMouseClick += (s, e) =>
		{
			if (e.Button == MouseButtons.Right)
				treeFolders.SelectedNode = e.Node;
		};
		if (this.options.AllowNewItemContextMenu)
			treeFolders.ContextMenuStrip = CreateContextMenu();

		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		buttonOk = new Button { Text = "OK", AutoSize = true };
		buttonOk.Click += (s, e) => Confirm();
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(buttonOk);

		var treePanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8, 8, 8, 0) };
		treePanel.Controls.Add(treeFolders);
		Controls.Add(treePanel);
		Controls.Add(buttons);
		AcceptButton = buttonOk;
		CancelButton = cancel;

		// The tree is filled now, so Folders can be read (and SelectedFolders set) before the
		// dialog is shown.
		FillTree();
		SelectedFolder = this.options.Folder;
		UpdateOkButton();
	}

	/// <summary>Every folder that can be picked in this dialog.</summary>
	public IEnumerable<Folder> Folders => folders;

	/// <summary>The folder picked (single selection), or null.</summary>
	public Folder SelectedFolder
	{
		get => treeFolders.SelectedNode?.Tag is Folder folder && IsSelectable(folder) ? folder : null;
		set
		{
			var node = value == null ? null : FindNode(treeFolders.Nodes, value);
			if (node != null)
			{
				treeFolders.SelectedNode = node;
				node.EnsureVisible();
			}
		}
	}

	/// <summary>The folders checked (with check boxes) or the one picked (without).</summary>
	public IEnumerable<Folder> SelectedFolders
	{
		get
		{
			if (!options.Checkboxes)
				return SelectedFolder is { } folder ? new[] { folder } : Array.Empty<Folder>();
			return AllNodes(treeFolders.Nodes).Where(n => n.Checked && n.Tag is Folder f && IsSelectable(f)).Select(n => (Folder)n.Tag).ToList();
		}
		set
		{
			var wanted = new HashSet<Folder>(value ?? Enumerable.Empty<Folder>());
			checking = true;
			try
			{
				foreach (TreeNode node in AllNodes(treeFolders.Nodes))
				{
					node.Checked = node.Tag is Folder f && wanted.Contains(f);
					if (node.Checked)
						node.EnsureVisible();
				}
			}
			finally
			{
				checking = false;
			}
			if (!options.Checkboxes)
				SelectedFolder = wanted.FirstOrDefault();
			UpdateOkButton();
		}
	}

	/// <summary>True when the folder holds items of the requested kind (and, with DefaultTypeOnly,
	/// is a real folder).</summary>
	private bool MatchesType(Folder folder)
	{
		if ((folder.Type & options.FolderType & FolderType.WithItems) == 0)
			return false;
		if (options.DefaultTypeOnly && folder.IsVirtual)
			return false;
		return true;
	}

	private bool IsSelectable(Folder folder)
	{
		if (folder.ParentFolder == null)
			return options.AllowRootAccountSelection;
		return MatchesType(folder) && (options.ShowReadOnlyAccounts || !folder.IsReadOnly);
	}

	private IEnumerable<IAccountWithFolder> Accounts()
	{
		var manager = Program.AccountManager;
		foreach (var account in manager.AccountsWithFolders.Distinct())
		{
			if (account == null)
				continue;
			if (!options.ShowArchive && ReferenceEquals(account, manager.ArchiveAccount))
				continue;
			// Search folders live in an account of their own; it is listed only when search
			// folders can be picked.
			if (ReferenceEquals(account, manager.SearchFolderAccount) && (options.DefaultTypeOnly || (options.FolderType & FolderType.Search) != FolderType.Search))
				continue;
			yield return account;
		}
	}

	private void FillTree()
	{
		treeFolders.BeginUpdate();
		try
		{
			treeFolders.Nodes.Clear();
			folders.Clear();
			foreach (var account in Accounts())
			{
				Folder root;
				try
				{
					root = account.FolderCache?.AccountFolder;
				}
				catch (Exception ex) when (ex is InvalidOperationException or ObjectDisposedException)
				{
					continue;
				}
				if (root == null)
					continue;

				var node = CreateNode(root);
				if (node != null)
				{
					treeFolders.Nodes.Add(node);
					node.Expand();
				}
			}
		}
		finally
		{
			treeFolders.EndUpdate();
		}
	}

	/// <summary>The node of a folder with its subfolders, or null when neither the folder nor any
	/// subfolder can be picked.</summary>
	private TreeNode CreateNode(Folder folder)
	{
		if (!options.ShowReadOnlyAccounts && folder.ParentFolder != null && folder.IsReadOnly)
			return null;

		var children = new List<TreeNode>();
		foreach (var subfolder in folder.Subfolders.OrderBy(f => f.SpecialType == SpecialFolderType.None ? 1 : 0).ThenBy(f => f.DisplayName, StringComparer.CurrentCultureIgnoreCase))
		{
			var child = CreateNode(subfolder);
			if (child != null)
				children.Add(child);
		}

		bool selectable = IsSelectable(folder);
		if (!selectable && children.Count == 0)
			return null;

		var node = new TreeNode(folder.DisplayName) { Tag = folder };
		if (!selectable)
			node.ForeColor = SystemColors.GrayText;
		else
			folders.Add(folder);
		node.Nodes.AddRange(children.ToArray());
		return node;
	}

	private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
	{
		foreach (TreeNode node in nodes)
		{
			yield return node;
			foreach (var child in AllNodes(node.Nodes))
				yield return child;
		}
	}

	private static TreeNode FindNode(TreeNodeCollection nodes, Folder folder)
		=> AllNodes(nodes).FirstOrDefault(n => ReferenceEquals(n.Tag, folder))
			?? AllNodes(nodes).FirstOrDefault(n => n.Tag is Folder f && f.Id == folder.Id && f.Id != 0);

	private void treeFolders_BeforeCheck(object sender, TreeViewCancelEventArgs e)
	{
		// Folders of other kinds only structure the tree and cannot be checked.
		if (!checking && !(e.Node.Tag is Folder folder && IsSelectable(folder)))
			e.Cancel = true;
	}

	private void treeFolders_AfterCheck(object sender, TreeViewEventArgs e)
	{
		if (checking)
			return;
		if (options.CheckSubfolders && e.Action != TreeViewAction.Unknown)
		{
			checking = true;
			try
			{
				foreach (TreeNode child in AllNodes(e.Node.Nodes))
				{
					if (child.Tag is Folder f && IsSelectable(f))
						child.Checked = e.Node.Checked;
				}
			}
			finally
			{
				checking = false;
			}
		}
		UpdateOkButton();
	}

	private void treeFolders_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		if (!options.Checkboxes && e.Node.Tag is Folder folder && IsSelectable(folder))
			Confirm();
	}

	private void UpdateOkButton()
	{
		buttonOk.Enabled = options.Checkboxes || SelectedFolder != null;
	}

	private void Confirm()
	{
		if (!options.Checkboxes && SelectedFolder == null)
			return;

		var picked = options.Checkboxes ? SelectedFolders.FirstOrDefault() : SelectedFolder;
		if (picked != null)
		{
			if ((picked.Type & FolderType.Mail) != 0)
				LastSelectedMailFolder = picked;
			if ((picked.Type & FolderType.Calendar) != 0)
				LastSelectedEventFolder = picked;
			if ((picked.Type & FolderType.Task) != 0)
				LastSelectedTaskFolder = picked;
		}
		DialogResult = DialogResult.OK;
		Close();
	}

	private ContextMenuStrip CreateContextMenu()
	{
		var menu = new ContextMenuStrip();
		var newFolder = new ToolStripMenuItem("New folder...");
		newFolder.Click += (s, e) => CreateSubfolder();
		menu.Items.Add(newFolder);
		menu.Opening += (s, e) => newFolder.Enabled = treeFolders.SelectedNode?.Tag is Folder f && f.IsPhysical && f.Account != null && (options.ShowReadOnlyAccounts || !f.IsReadOnly);
		return menu;
	}

	/// <summary>Asks for a name and creates a subfolder (of the same kind) under the selected folder.</summary>
	private void CreateSubfolder()
	{
		if (treeFolders.SelectedNode?.Tag is not Folder parent || parent.Account?.FolderCache is not { } cache)
			return;

		using var input = new FormInputBox("New folder", "Name of the new folder:", string.Empty, false);
		if (input.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(input.Result))
			return;

		string name = input.Result.Trim();
		// Paths in the folder cache are relative to the account's root folder.
		string path = parent.ParentFolder == null ? name : RelativePath(parent) + parent.Delimiter + name;
		FolderType type = MatchesType(parent) ? parent.Type & FolderType.WithItems : options.FolderType & FolderType.WithItems;
		try
		{
			var created = cache.GetOrCreateFolder(path, type);
			FillTree();
			SelectedFolder = created;
		}
		catch (Exception ex) when (ex is InvalidOperationException or ArgumentException or System.IO.IOException)
		{
			MailClient.Common.UI.MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	private static string RelativePath(Folder folder)
	{
		var parts = new List<string>();
		for (var f = folder; f?.ParentFolder != null; f = f.ParentFolder)
			parts.Insert(0, f.Name);
		return string.Join(folder.Delimiter.ToString(), parts);
	}
}
