/*
 * Folder properties as bits of a 64-bit mask, combined with OR.
 */
namespace MailClient.Storage;

[Flags]
public enum FolderFlags : ulong
{
	None = 0,
	Trash = 1,
	/// <summary>
	/// An alias that shares the Trash bit.
	/// </summary>
	Deleted = Trash,
	Spammed = 2,
	Temporary = 4,
	IsVirtual = 8,
	HideUIVariants = 16,
	SharedWithMeFolder = 32,
	IsGlobalAddressBook = 64,
	GAL = IsGlobalAddressBook,
	SubContacts = 128,
	NoSelect = 256,
	Shared = 512,
	SubscriberCompose = 1024,
	WritePolicyEnabled = 2048,
}
