using System.Drawing;
using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms;

/// <summary>
/// Picks a folder: the folders of every account that hold items of the given type, as a tree.
/// </summary>
public class formSelectFolder : System.Windows.Forms.Form
{
	private readonly TreeView treeView;
	private readonly Button buttonOk;
	private readonly FolderType folderType;

	/// <summary>
	/// The calendar folder picked last (the folder first selected the next time).
	/// </summary>
	public static Folder? LastSelectedEventFolder { get; set; }

	/// <summary>
	/// The mail folder picked last.
	/// </summary>
	public static Folder? LastSelectedMailFolder { get; set; }

	/// <summary>
	/// The task folder picked last.
	/// </summary>
	public static Folder? LastSelectedTaskFolder { get; set; }

	/// <param name="folder">The folder selected at first.</param>
	/// <param name="folderType">The kind of items that the folders offered hold.</param>
	/// <param name="showVirtual">Offer virtual folders (searches, aggregated folders) as well.</param>
	/// <param name="allowReadOnly">Offer read-only folders as well.</param>
	public formSelectFolder(Folder? folder, FolderType folderType, bool showVirtual = false, bool allowReadOnly = false)
	{
		this.folderType = folderType;
		Text = Resources.UI.Forms.SelectFolder;
		FormBorderStyle = FormBorderStyle.SizableToolWindow;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(360, 420);

		treeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
		buttonOk = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Enabled = false, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
		var buttonCancel = new Button { Text = Resources.UI.Controls_base.Cancel, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		buttons.Controls.Add(buttonCancel);
		buttons.Controls.Add(buttonOk);
		Controls.Add(treeView);
		Controls.Add(buttons);
		AcceptButton = buttonOk;
		CancelButton = buttonCancel;

		treeView.AfterSelect += (s, e) => buttonOk.Enabled = IsSelectable(e.Node?.Tag as Folder, showVirtual, allowReadOnly);
		treeView.NodeMouseDoubleClick += (s, e) =>
		{
			if (buttonOk.Enabled)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		};

		foreach (var account in Program.AccountManager.AccountsWithFolders)
		{
			TreeNode? node = CreateNode(account.FolderCache.AccountFolder, showVirtual, allowReadOnly);
			if (node != null)
				treeView.Nodes.Add(node);
		}
		treeView.ExpandAll();
		TreeNode? selected = FindNode(treeView.Nodes, folder);
		if (selected != null)
			treeView.SelectedNode = selected;
	}

	/// <summary>
	/// The folder picked, or null.
	/// </summary>
	public Folder? SelectedFolder => treeView.SelectedNode?.Tag as Folder;

	protected override void OnFormClosed(FormClosedEventArgs e)
	{
		base.OnFormClosed(e);
		if (DialogResult != DialogResult.OK || SelectedFolder is not Folder folder)
			return;
		if ((folderType & FolderType.Calendar) != 0)
			LastSelectedEventFolder = folder;
		if ((folderType & FolderType.Mail) != 0)
			LastSelectedMailFolder = folder;
		if ((folderType & FolderType.Task) != 0)
			LastSelectedTaskFolder = folder;
	}

	private bool IsSelectable(Folder? folder, bool showVirtual, bool allowReadOnly) =>
		folder != null && (folder.Type & folderType & FolderType.WithItems) != 0 && (showVirtual || folder.IsPhysical) && (allowReadOnly || !folder.IsReadOnly);

	/// <summary>
	/// The node of a folder with its subfolders; null when neither it nor any subfolder can be
	/// picked.
	/// </summary>
	private TreeNode? CreateNode(Folder folder, bool showVirtual, bool allowReadOnly)
	{
		var node = new TreeNode(folder.DisplayName) { Tag = folder };
		foreach (Folder subfolder in folder.Subfolders)
		{
			TreeNode? child = CreateNode(subfolder, showVirtual, allowReadOnly);
			if (child != null)
				node.Nodes.Add(child);
		}
		bool selectable = IsSelectable(folder, showVirtual, allowReadOnly);
		if (!selectable)
			node.ForeColor = SystemColors.GrayText;
		return selectable || node.Nodes.Count > 0 || folder.ParentFolder == null ? node : null;
	}

	private static TreeNode? FindNode(TreeNodeCollection nodes, Folder? folder)
	{
		if (folder == null)
			return null;
		foreach (TreeNode node in nodes)
		{
			if (node.Tag == folder)
				return node;
			TreeNode? found = FindNode(node.Nodes, folder);
			if (found != null)
				return found;
		}
		return null;
	}
}
