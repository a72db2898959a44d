// Stand-in for macOS UserNotifications (the macOS host that these machines lack).
namespace UserNotifications;

public class UNMutableNotificationContent
{
}
