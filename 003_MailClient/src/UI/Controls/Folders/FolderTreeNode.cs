using System.ComponentModel;
using MailClient.Common.UI.Controls.ControlTreeView;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.Folders;

/// <summary>
/// The node of a folder tree that stands for one folder. Its text follows the folder's display
/// name.
/// </summary>
public class FolderTreeNode : TreeNodeEx
{
	private bool showCheckbox;
	private bool showWarning;

	public FolderTreeNode(ControlFoldersBase owner, Folder folder)
	{
		Owner = owner;
		Folder = folder;
		Text = folder.DisplayName;
		folder.PropertyChanged += Folder_PropertyChanged;
	}

	/// <summary>
	/// The folder tree the node belongs to.
	/// </summary>
	public ControlFoldersBase Owner { get; }

	public Folder Folder { get; }

	/// <summary>
	/// Orders the node among its siblings (lower first); nodes of equal priority are sorted by
	/// text.
	/// </summary>
	public int Priority { get; set; }

	/// <summary>
	/// True when the node has a check box (folders whose items can be shown together).
	/// </summary>
	public bool ShowCheckbox
	{
		get => showCheckbox;
		set
		{
			if (showCheckbox == value)
				return;
			showCheckbox = value;
			Owner.TreeView.InvalidateNode(this, false);
		}
	}

	/// <summary>
	/// True when a warning sign is shown beside the folder (e.g. it failed to synchronize).
	/// </summary>
	public bool ShowWarning
	{
		get => showWarning;
		set
		{
			if (showWarning == value)
				return;
			showWarning = value;
			Owner.TreeView.InvalidateNode(this, false);
		}
	}

	private void Folder_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(Folder.DisplayName) || e.PropertyName == "Name" || string.IsNullOrEmpty(e.PropertyName))
			Text = Folder.DisplayName;
	}

	/// <summary>
	/// Stops following the folder's changes (when the node leaves the tree for good).
	/// </summary>
	public void Detach()
	{
		Folder.PropertyChanged -= Folder_PropertyChanged;
	}
}
