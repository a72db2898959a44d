// Stand-in for macOS Foundation (the macOS host that these machines lack).
namespace Foundation;

public static class NSUserNotificationAction
{
}
