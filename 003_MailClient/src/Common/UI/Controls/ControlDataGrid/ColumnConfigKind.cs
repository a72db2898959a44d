/*
 * Names the list a ColumnConfig describes, so each list can keep its own columns, sorting and view
 * mode.
 */
namespace MailClient.Common.UI.Controls.ControlDataGrid;

public enum ColumnConfigKind
{
	Account,
	AllMailAllFolders,
	AllMailSameFolder,
	ContactAddressList,
	ContactAllFieldsList,
	ContactBusinessList,
	ContactList,
	ContactPhoneList,
	Default,
	FolderAccountCompleted,
	FolderAccountStartup,
	FolderCompleted,
	Search,
	SearchContactAddressList,
	SearchContactAllFieldsList,
	SearchContactBusinessList,
	SearchContactList,
	SearchContactPhoneList,
	SentMailAllFolders,
	SentMailSameFolder,
	StartupFolder,
	VCard,
	VCardMultiline,
	Views,
}
