using System.Collections.Generic;

namespace MailClient.UI.Notifications;

/// <summary>
/// Helpers over <see cref="Notification"/>.
/// </summary>
public static class NotificationExtensions
{
	/// <summary>
	/// The single notifications that a notification stands for: the items of a grouped
	/// notification, or the notification itself.
	/// </summary>
	public static IEnumerable<Notification> GetContainedNotifications(this Notification notification)
	{
		if (notification == null)
			return System.Array.Empty<Notification>();
		if (notification is GroupedNotification grouped)
			return grouped.Items;
		return new[] { notification };
	}
}
