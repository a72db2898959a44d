// Stand-in for macOS UserNotifications' UNNotificationRequest: a notification to deliver, with its trigger.
using Foundation;

namespace UserNotifications;

public class UNNotificationRequest : NSObject
{
	private UNNotificationRequest(string identifier, UNMutableNotificationContent content, UNTimeIntervalNotificationTrigger? trigger)
	{
		Identifier = identifier;
		Content = content;
		Trigger = trigger;
	}

	/// <summary>
	/// Takes only mutable content and time-interval triggers, unlike the real class.
	/// </summary>
	public static UNNotificationRequest FromIdentifier(string identifier, UNMutableNotificationContent content, UNTimeIntervalNotificationTrigger? trigger) =>
		new UNNotificationRequest(identifier, content, trigger);

	public string Identifier { get; }

	public UNMutableNotificationContent Content { get; }

	public UNTimeIntervalNotificationTrigger? Trigger { get; }
}
