// Stand-in for macOS UserNotifications' UNNotificationSettings: the user's notification settings for the application.
using Foundation;

namespace UserNotifications;

public class UNNotificationSettings : NSObject
{
	internal UNNotificationSettings(UNAuthorizationStatus authorizationStatus)
	{
		AuthorizationStatus = authorizationStatus;
	}

	public UNAuthorizationStatus AuthorizationStatus { get; }

	public override string ToString() => "AuthorizationStatus: " + AuthorizationStatus;
}
