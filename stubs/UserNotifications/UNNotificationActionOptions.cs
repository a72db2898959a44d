// Stand-in for macOS UserNotifications' UNNotificationActionOptions: how an action behaves.
namespace UserNotifications;

[Flags]
public enum UNNotificationActionOptions : ulong
{
	None = 0,
	Foreground = 4,
}
