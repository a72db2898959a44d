namespace MailClient.UI.Forms;

/// <summary>
/// When to be reminded about a sent message that got no reply. Watch only watches, without a
/// reminder time; the other values are stored by position (Watch excluded) plus one.
/// </summary>
public enum MailNotificationNotifyWhenNotRepliedOptions
{
	Watch = 0,
	LaterToday = 1,
	NotifyLaterToday = LaterToday,
	OneDay = 2,
	Inbox_After_End_Of_Day = 3,
}
