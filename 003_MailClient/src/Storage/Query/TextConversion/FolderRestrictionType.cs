/*
 * Search scopes; AccessibleFolders and AllFolders both cover each active folder's whole account
 * tree.
 */
namespace MailClient.Storage.Query.TextConversion;

public enum FolderRestrictionType
{
	AccessibleFolders,
	AllFolders,
	CurrentFolder,
	CurrentFolderWithSubfolders,
	CustomFolderSelection,
	ExactFolder,
}
