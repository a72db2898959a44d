// Stand-in for macOS UserNotifications' UNNotificationResponse: the user's response to a notification.
using Foundation;

namespace UserNotifications;

public class UNNotificationResponse : NSObject
{
}
