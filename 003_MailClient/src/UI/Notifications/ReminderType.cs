/*
 * Three reminder kinds; the members take the implicit values zero to two.
 */
namespace MailClient.UI.Notifications;

public enum ReminderType
{
	Desktop,
	ScheduledMail,
	WatchForReply,
}
