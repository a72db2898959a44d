// Stand-in for macOS UserNotifications' UNTimeIntervalNotificationTrigger: delivers a notification after a time.
using Foundation;

namespace UserNotifications;

public class UNTimeIntervalNotificationTrigger : NSObject
{
	private UNTimeIntervalNotificationTrigger(double timeInterval, bool repeats)
	{
		TimeInterval = timeInterval;
		Repeats = repeats;
	}

	public static UNTimeIntervalNotificationTrigger CreateTrigger(double timeInterval, bool repeats) => new UNTimeIntervalNotificationTrigger(timeInterval, repeats);

	/// <summary>
	/// Seconds until delivery.
	/// </summary>
	public double TimeInterval { get; }

	public bool Repeats { get; }
}
