// Stand-in for macOS Foundation's NSUserNotificationAction: an additional action of a notification.
namespace Foundation;

public class NSUserNotificationAction : NSObject
{
	private NSUserNotificationAction(string identifier, string title)
	{
		Identifier = identifier;
		Title = title;
	}

	public static NSUserNotificationAction GetAction(string identifier, string title) => new NSUserNotificationAction(identifier, title);

	public string Identifier { get; }

	public string Title { get; }
}
