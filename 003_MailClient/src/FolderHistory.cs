using System.Windows.Forms;
using MailClient.Storage.Application;

namespace MailClient;

/// <summary>
/// The history of the folders items were moved or copied to, shown in the drop-downs of the
/// move and copy menu items.
/// </summary>
public class FolderHistory : FolderHistoryBase
{
	public FolderHistory(int size, Settings.Settings settings, ErrorReporterFactory errorReporterFactory, Accounts.AccountManager accountManager, FolderHistoryType historyType)
		: base(size, settings, accountManager, historyType)
	{
	}

	/// <summary>
	/// Gives the menu item a drop-down of the folders of the type used lately (choosing one runs
	/// the action with it and puts it first) and, below them, the item that runs the item's own
	/// click (to choose another folder).
	/// </summary>
	public void SetupMenuItemEvents(ToolStripMenuItem menuItem, FolderType type, Action<Folder> action)
	{
		SetupMenuItemEvents(menuItem, () => type, action);
	}

	/// <summary>
	/// The same, with the folder type read when the drop-down opens.
	/// </summary>
	public void SetupMenuItemEvents(ToolStripMenuItem menuItem, Func<FolderType> getType, Action<Folder> action)
	{
		// One item always stays, so the drop-down opens and is filled when it does.
		menuItem.DropDownItems.Add(new ToolStripMenuItem(menuItem.Text, null, (s, e) => menuItem.PerformClick()));
		menuItem.DropDownOpening += (s, e) =>
		{
			FolderType type = getType();
			menuItem.DropDownItems.Clear();
			foreach (Folder folder in GetFolders(type))
			{
				Folder target = folder;
				menuItem.DropDownItems.Add(new ToolStripMenuItem(folder.DisplayPath, null, (s2, e2) =>
				{
					AddOrMoveToTop(type, target);
					action(target);
				}));
			}
			if (menuItem.DropDownItems.Count > 0)
				menuItem.DropDownItems.Add(new ToolStripSeparator());
			menuItem.DropDownItems.Add(new ToolStripMenuItem(menuItem.Text, null, (s2, e2) => menuItem.PerformClick()));
		};
	}
}
