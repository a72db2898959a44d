// Stand-in for macOS UserNotifications' UNNotificationPresentationOptions: how a notification shows while the application is in front.
namespace UserNotifications;

[Flags]
public enum UNNotificationPresentationOptions : ulong
{
	None = 0,
	List = 1 << 3,
}
