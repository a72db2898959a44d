// Stand-in for macOS UserNotifications' UNAuthorizationOptions: what notifications may do.
namespace UserNotifications;

[Flags]
public enum UNAuthorizationOptions : ulong
{
	None = 0,
	Badge = 1,
	Sound = 2,
	Alert = 4,
}
