using System.Windows.Forms;
using MailClient.Storage.Application;
using MailClient.UI.Forms;

namespace MailClient;

/// <summary>
/// The folders that items were moved (or copied) to lately, per kind of folder, newest first: the
/// move and copy menus offer them before the folder dialog.
/// </summary>
public class FolderHistory
{
	private readonly int maxCount;
	private readonly Dictionary<FolderType, List<Folder>> history = new Dictionary<FolderType, List<Folder>>();

	public FolderHistory(int maxCount = 10)
	{
		this.maxCount = maxCount;
	}

	/// <summary>
	/// The folders used lately for the kind, newest first.
	/// </summary>
	public IReadOnlyList<Folder> GetFolders(FolderType folderType)
	{
		lock (history)
			return history.TryGetValue(folderType, out var list) ? list.Where(f => !f.IsGhost).ToList() : new List<Folder>();
	}

	/// <summary>
	/// Puts the folder first in the history of the kind.
	/// </summary>
	public void AddOrMoveToTop(FolderType folderType, Folder folder)
	{
		lock (history)
		{
			if (!history.TryGetValue(folderType, out var list))
				history[folderType] = list = new List<Folder>();
			list.Remove(folder);
			list.Insert(0, folder);
			if (list.Count > maxCount)
				list.RemoveRange(maxCount, list.Count - maxCount);
		}
	}

	/// <summary>
	/// Gives the menu item the folders used lately (and the folder dialog) as its submenu; the
	/// folder picked is passed to the action and put first in the history.
	/// </summary>
	public void SetupMenuItemEvents(ToolStripMenuItem menuItem, FolderType folderType, Action<Folder> action)
	{
		// A placeholder entry lets the submenu arrow show before the first opening.
		menuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.OtherFolder));
		menuItem.DropDownOpening += (sender, e) =>
		{
			menuItem.DropDownItems.Clear();
			foreach (Folder folder in GetFolders(folderType))
			{
				Folder target = folder;
				menuItem.DropDownItems.Add(new ToolStripMenuItem(folder.DisplayPath, null, (s, a) => Select(folderType, target, action)));
			}
			if (menuItem.DropDownItems.Count > 0)
				menuItem.DropDownItems.Add(new ToolStripSeparator());
			menuItem.DropDownItems.Add(new ToolStripMenuItem(Resources.UI.Controls_base.OtherFolder, null, (s, a) => PickFolder(menuItem, folderType, action)));
		};
	}

	private void PickFolder(ToolStripMenuItem menuItem, FolderType folderType, Action<Folder> action)
	{
		using var dialog = new formSelectFolder(GetFolders(folderType).FirstOrDefault(), folderType);
		if (dialog.ShowDialog(menuItem.Owner?.FindForm()) == DialogResult.OK && dialog.SelectedFolder is Folder folder)
			Select(folderType, folder, action);
	}

	private void Select(FolderType folderType, Folder folder, Action<Folder> action)
	{
		AddOrMoveToTop(folderType, folder);
		action(folder);
	}
}
