// Stand-in for macOS UserNotifications' UNNotificationInterruptionLevel: how urgently a notification interrupts.
namespace UserNotifications;

public enum UNNotificationInterruptionLevel : ulong
{
	Passive = 0,
	Active = 1,
	TimeSensitive = 2,
	Critical = 3,
}
