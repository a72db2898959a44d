using MailClient.UI.Notifications;

namespace MailClient.Common.UI;

/// <summary>
/// A reminder that is due: the item (an event, task or message, or a list of schedule items), an
/// optional related message, and the texts and kind of the notification.
/// </summary>
public class ReminderItem
{
	public object Item { get; set; }

	public object AdditionalItem { get; set; }

	public string Title { get; set; }

	public string ReminderDetail { get; set; }

	public string ReminderAdditionalDetail { get; set; }

	public ReminderType ReminderType { get; set; }
}
