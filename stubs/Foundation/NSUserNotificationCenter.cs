// Stand-in for macOS Foundation's NSUserNotificationCenter: keeps the notifications delivered to
// it and tells its delegate; the host has no notification center to show them in.
namespace Foundation;

public class NSUserNotificationCenter : NSObject
{
	private readonly List<NSUserNotification> delivered = new List<NSUserNotification>();

	private NSUserNotificationCenter()
	{
	}

	public static NSUserNotificationCenter DefaultUserNotificationCenter { get; } = new NSUserNotificationCenter();

	public NSUserNotificationCenterDelegate? Delegate { get; set; }

	public NSUserNotification[] DeliveredNotifications
	{
		get
		{
			lock (delivered)
			{
				return delivered.ToArray();
			}
		}
	}

	/// <summary>
	/// Adds the notification to the delivered ones (replacing one with the same identifier), asks
	/// the delegate whether to present it and tells it of the delivery.
	/// </summary>
	public void DeliverNotification(NSUserNotification notification)
	{
		lock (delivered)
		{
			if (notification.Identifier != null)
			{
				delivered.RemoveAll(n => n.Identifier == notification.Identifier);
			}
			delivered.Add(notification);
		}
		notification.Presented = Delegate?.ShouldPresentNotification(this, notification) ?? false;
		Delegate?.DidDeliverNotification(this, notification);
	}

	/// <summary>
	/// Notifications without a delivery date are delivered at once.
	/// </summary>
	public void ScheduleNotification(NSUserNotification notification) => DeliverNotification(notification);

	public void RemoveDeliveredNotification(NSUserNotification notification)
	{
		lock (delivered)
		{
			delivered.Remove(notification);
		}
	}
}
