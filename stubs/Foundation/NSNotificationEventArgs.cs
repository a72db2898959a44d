// Stand-in for macOS Foundation's NSNotificationEventArgs: the notification behind a typed notification event.
namespace Foundation;

public class NSNotificationEventArgs : EventArgs
{
	public NSNotificationEventArgs(NSNotification notification)
	{
		Notification = notification;
	}

	public NSNotification Notification { get; }
}
