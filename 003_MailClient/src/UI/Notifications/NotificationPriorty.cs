namespace MailClient.UI.Notifications;

/// <summary>
/// Order in which pending notifications are shown: higher values first.
/// </summary>
public enum NotificationPriorty
{
	Lowest,
	Low,
	Normal,
	High,
	Highest,
}
