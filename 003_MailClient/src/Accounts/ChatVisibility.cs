/*
 * Declares ten named values, numbered 0 to 9 in order.
 */
namespace MailClient.Accounts;

public enum ChatVisibility
{
	Default,
	Favourite,
	Hidden,
	Hide,
	Less,
	None,
	Show,
	Shown,
	Unread,
	UnreadImportant,
}
