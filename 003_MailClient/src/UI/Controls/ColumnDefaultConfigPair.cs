/*
 * Twelve members numbered from zero in the order given, since none has an explicit value.
 */
namespace MailClient.UI.Controls;

public enum ColumnDefaultConfigPair
{
	ContactsAddressBook,
	ContactsByCompany,
	ContactsByLocation,
	ContactsCustom,
	ContactsPeople,
	ContactsPhoneList,
	Conversations,
	ConversationsOutgoing,
	Events,
	TasksAll,
	TasksCompleted,
	TasksUpcoming,
}
