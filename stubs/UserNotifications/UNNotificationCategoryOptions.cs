// Stand-in for macOS UserNotifications' UNNotificationCategoryOptions: how notifications of a category behave.
namespace UserNotifications;

[Flags]
public enum UNNotificationCategoryOptions : ulong
{
	None = 0,
}
