/*
 * When a folder is shown; Auto is zero, the default value.
 */
namespace MailClient.Storage;

public enum FolderVisibility
{
	Auto,
	Hide,
	LowImportance,
	Show,
	ShowIfUnread,
}
