namespace MailClient.Storage.Application;

[Flags]
public enum FolderFlags : ulong
{
	None = 0,
	Trash = 1,
	Deleted = Trash,
	Spammed = 2,
	Temporary = 4,
	IsVirtual = 8,
	HideUIVariants = 16,
	SharedWithMeFolder = 32,
	IsGlobalAddressBook = 64,
	SubContacts = 128,
}
