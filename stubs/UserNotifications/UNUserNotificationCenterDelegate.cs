// Stand-in for macOS UserNotifications' UNUserNotificationCenterDelegate: the delegate of the notification center; its methods are callbacks.
using Foundation;

namespace UserNotifications;

public class UNUserNotificationCenterDelegate : NSObject
{
	public virtual void WillPresentNotification(UNUserNotificationCenter center, UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
	{
		completionHandler(UNNotificationPresentationOptions.None);
	}

	public virtual void DidReceiveNotificationResponse(UNUserNotificationCenter center, UNNotificationResponse response, Action completionHandler)
	{
		completionHandler();
	}
}
