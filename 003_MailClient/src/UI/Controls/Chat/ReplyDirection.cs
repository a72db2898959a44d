/*
 * Whether thread replies are loaded before or after the given message.
 */
namespace MailClient.UI.Controls.Chat;

public enum ReplyDirection
{
	Older,
	Newer,
}
