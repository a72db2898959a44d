using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Storage.Application;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// A button that shows the folder an item is stored in and lets the user pick another one of the
/// same kind from its drop-down (the folders grouped by account).
/// </summary>
public abstract class ControlToolStripButtonFolders : ControlToolStripButton
{
	private Folder? selectedFolder;
	private Image? noFolderImage;

	protected ControlToolStripButtonFolders()
	{
		DropDownSplit = false;
		DropDownOpening += Button_DropDownOpening;
	}

	/// <summary>
	/// The kind of folders offered.
	/// </summary>
	protected abstract FolderType FolderType { get; }

	/// <summary>
	/// The chosen folder; setting it raises FolderChanged.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public Folder? SelectedFolder
	{
		get => selectedFolder;
		set
		{
			selectedFolder = value;
			Text = value?.DisplayName ?? string.Empty;
			Image = value == null ? noFolderImage : CreateColorImage(value.GetColor());
			FolderChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// The image shown while no folder is chosen.
	/// </summary>
	[DefaultValue(null)]
	public Image? NoFolderImage
	{
		get => noFolderImage;
		set
		{
			noFolderImage = value;
			if (selectedFolder == null)
				Image = value;
		}
	}

	/// <summary>
	/// Raised when the chosen folder changed.
	/// </summary>
	public event EventHandler? FolderChanged;

	/// <summary>
	/// True for the folders that may be offered.
	/// </summary>
	protected virtual bool IsSelectable(Folder folder)
	{
		return (folder.Type & FolderType) != 0 && folder.IsPhysical && !folder.IsReadOnly && folder.Visibility != MailClient.Storage.FolderVisibility.Hide;
	}

	private void Button_DropDownOpening(object? sender, CancelEventArgs e)
	{
		DropDownItems.Clear();
		foreach (IAccountWithFolder account in Program.AccountManager.AccountsWithFolders)
		{
			Folder? root = account.FolderCache.AccountFolder;
			if (root == null)
				continue;
			List<(Folder folder, int level)> folders = new List<(Folder, int)>();
			Collect(root, 0, folders);
			if (folders.Count == 0)
				continue;
			if (DropDownItems.Count > 0)
				DropDownItems.Add(new ToolStripSeparator());
			DropDownItems.Add(new ToolStripMenuItem(root.DisplayName) { Enabled = false });
			foreach ((Folder folder, int level) in folders)
			{
				var item = new ToolStripMenuItem(new string(' ', level * 4) + folder.DisplayName)
				{
					Tag = folder,
					Checked = folder == selectedFolder,
					Image = CreateColorImage(folder.GetColor()),
				};
				item.Click += (s, args) => SelectedFolder = (Folder)((System.Windows.Forms.ToolStripItem)s!).Tag;
				DropDownItems.Add(item);
			}
		}
		e.Cancel = DropDownItems.Count == 0;
	}

	private void Collect(Folder folder, int level, List<(Folder, int)> result)
	{
		if (IsSelectable(folder))
			result.Add((folder, level));
		foreach (Folder subfolder in folder.Subfolders)
			Collect(subfolder, level + 1, result);
	}

	/// <summary>
	/// A small square of the folder's colour (null for folders without a colour).
	/// </summary>
	private Image? CreateColorImage(Color color)
	{
		if (color.IsEmpty)
			return null;
		int size = Math.Max(8, Font.Height / 2);
		var bitmap = new Bitmap(size, size);
		using (Graphics g = Graphics.FromImage(bitmap))
		using (var brush = new SolidBrush(color))
			g.FillRectangle(brush, 0, 0, size, size);
		return bitmap;
	}
}
