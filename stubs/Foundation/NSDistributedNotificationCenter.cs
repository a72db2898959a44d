// Stand-in for macOS Foundation's NSDistributedNotificationCenter: the notification center shared
// between processes. Other processes of the suite (command line client, share extension) are not
// on this host, so it delivers what is posted in this process; the sender object is a string.
namespace Foundation;

public class NSDistributedNotificationCenter : NSNotificationCenter
{
	public static new NSDistributedNotificationCenter DefaultCenter { get; } = new NSDistributedNotificationCenter();

	public void PostNotificationName(string name, string? obj, NSDictionary? userInfo, bool deliverImmediately)
	{
		Post(new NSNotification(name, obj == null ? null : new NSString(obj), userInfo));
	}
}
