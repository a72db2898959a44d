/*
 * Declares three named values, numbered 0 to 2 in order.
 */
namespace MailClient.Accounts;

public enum ChatNotificationsType
{
	All,
	Chat_Notify_ALL,
	Default,
}
