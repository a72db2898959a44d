// Stand-in for macOS UserNotifications' UNMutableNotificationContent: the texts and sound of a notification.
using Foundation;

namespace UserNotifications;

public class UNMutableNotificationContent : NSObject
{
	public string Title { get; set; } = string.Empty;

	public string Body { get; set; } = string.Empty;

	public UNNotificationSound? Sound { get; set; }

	public UNNotificationInterruptionLevel InterruptionLevel { get; set; } = UNNotificationInterruptionLevel.Active;
}
