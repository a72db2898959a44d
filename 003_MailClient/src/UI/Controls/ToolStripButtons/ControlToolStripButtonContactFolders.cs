using MailClient.Storage.Application;

namespace MailClient.UI.Controls.ToolStripButtons;

/// <summary>
/// The button that shows (and lets the user change) the folder among the contacts an item is stored in.
/// </summary>
public class ControlToolStripButtonContactFolders : ControlToolStripButtonFolders
{
	protected override FolderType FolderType => FolderType.Contact;

	/// <summary>
	/// True when the chosen folder keeps its contacts as local vCards (the local account), so
	/// that no server-side lists (e.g. of job titles) apply to it.
	/// </summary>
	public bool ContactsVCardsFolder
	{
		get
		{
			Folder? folder = SelectedFolder;
			return folder != null && (folder.Account == null || folder.Account == Program.AccountManager.DefaultLocalAccount);
		}
	}
}
