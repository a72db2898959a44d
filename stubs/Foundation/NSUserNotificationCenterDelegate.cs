// Stand-in for macOS Foundation's NSUserNotificationCenterDelegate: the delegate of the user notification center; its methods are callbacks.
namespace Foundation;

public class NSUserNotificationCenterDelegate : NSObject
{
	public virtual bool ShouldPresentNotification(NSUserNotificationCenter center, NSUserNotification notification) => false;

	public virtual void DidDeliverNotification(NSUserNotificationCenter center, NSUserNotification notification)
	{
	}

	public virtual void DidActivateNotification(NSUserNotificationCenter center, NSUserNotification notification)
	{
	}
}
