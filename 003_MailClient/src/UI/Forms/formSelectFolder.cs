using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms;

/// <summary>
/// Lets the user pick a folder (of the allowed types) from the folders of all accounts.
/// </summary>
public class formSelectFolder : System.Windows.Forms.Form
{
	private readonly TreeView treeFolders;
	private readonly Button buttonOK;
	private readonly FolderType allowedTypes;

	/// <summary>
	/// The mail folder chosen last (the dialog for mails starts there).
	/// </summary>
	public static Folder? LastSelectedMailFolder { get; set; }

	public formSelectFolder(Folder? selectedFolder, FolderType allowedTypes)
		: this(selectedFolder, allowedTypes, false, false)
	{
	}

	/// <summary>
	/// The dialog of the folders of the types, with the folder selected. allowVirtual also
	/// offers virtual (search) folders; expandAll shows the whole tree.
	/// </summary>
	public formSelectFolder(Folder? selectedFolder, FolderType allowedTypes, bool allowVirtual, bool expandAll)
	{
		this.allowedTypes = allowedTypes;
		Text = Resources.UI_base.Folder;
		StartPosition = FormStartPosition.CenterParent;
		MinimizeBox = MaximizeBox = false;
		ShowInTaskbar = false;
		ClientSize = new System.Drawing.Size(360, 420);

		treeFolders = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		buttonOK = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Enabled = false };
		var buttonCancel = new Button { Text = Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOK);
		Controls.Add(treeFolders);
		Controls.Add(buttons);
		AcceptButton = buttonOK;
		CancelButton = buttonCancel;

		foreach (var account in Program.AccountManager.AccountsWithFolders)
		{
			foreach (Folder root in account.FolderCache.Folders.Where(f => f.ParentFolder == null))
			{
				TreeNode? node = CreateNode(root, allowVirtual);
				if (node != null)
					treeFolders.Nodes.Add(node);
			}
		}
		if (expandAll)
			treeFolders.ExpandAll();
		if (selectedFolder != null && FindNode(treeFolders.Nodes, selectedFolder) is { } selected)
		{
			treeFolders.SelectedNode = selected;
			selected.EnsureVisible();
		}
		treeFolders.AfterSelect += (s, e) => buttonOK.Enabled = IsAllowed(e.Node?.Tag as Folder);
		treeFolders.NodeMouseDoubleClick += (s, e) =>
		{
			if (IsAllowed(e.Node.Tag as Folder))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};
		buttonOK.Enabled = IsAllowed(treeFolders.SelectedNode?.Tag as Folder);
		FormClosed += (s, e) =>
		{
			if (DialogResult == DialogResult.OK && SelectedFolder != null && (SelectedFolder.Type & FolderType.Mail) != 0)
				LastSelectedMailFolder = SelectedFolder;
		};
	}

	/// <summary>
	/// The folder chosen, or null.
	/// </summary>
	public Folder? SelectedFolder => IsAllowed(treeFolders.SelectedNode?.Tag as Folder) ? (Folder)treeFolders.SelectedNode!.Tag : null;

	private bool IsAllowed(Folder? folder) => folder != null && (folder.Type & allowedTypes) != 0;

	private TreeNode? CreateNode(Folder folder, bool allowVirtual)
	{
		if (!allowVirtual && (folder.Type & FolderType.Virtual) != 0)
			return null;
		var node = new TreeNode(folder.DisplayName) { Tag = folder };
		foreach (Folder subfolder in folder.Subfolders)
		{
			TreeNode? child = CreateNode(subfolder, allowVirtual);
			if (child != null)
				node.Nodes.Add(child);
		}
		// Folders of other types stay only as the way to allowed subfolders.
		return IsAllowed(folder) || node.Nodes.Count > 0 ? node : null;
	}

	private static TreeNode? FindNode(TreeNodeCollection nodes, Folder folder)
	{
		foreach (TreeNode node in nodes)
		{
			if (node.Tag == folder)
				return node;
			if (FindNode(node.Nodes, folder) is { } found)
				return found;
		}
		return null;
	}
}
