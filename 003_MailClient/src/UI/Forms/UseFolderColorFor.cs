/*
 * Declares UseFolderColorFor; None is third, so the default value is InboxAndSelectedFolder.
 */
namespace MailClient.UI.Forms;

public enum UseFolderColorFor
{
	InboxAndSelectedFolder,
	InboxOnly,
	None,
	SelectedFolder,
}
