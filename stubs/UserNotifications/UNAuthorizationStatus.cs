// Stand-in for macOS UserNotifications' UNAuthorizationStatus: whether the application may post notifications.
namespace UserNotifications;

public enum UNAuthorizationStatus : long
{
	NotDetermined = 0,
	Denied = 1,
	Authorized = 2,
}
