namespace MailClient.UI;

public enum MailSwipeAction
{
	Archive,
	Delete,
	MarkAsRead,
	MarkAsUnread,
	MoveToJunk,
	SetFlag,
	SnoozeReminder,
}
