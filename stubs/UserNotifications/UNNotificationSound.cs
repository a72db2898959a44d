// Stand-in for macOS UserNotifications' UNNotificationSound: the sound of a notification (a sound file name).
using Foundation;

namespace UserNotifications;

public class UNNotificationSound : NSObject
{
	private UNNotificationSound(string name)
	{
		Name = name;
	}

	public static UNNotificationSound GetSound(string name) => new UNNotificationSound(name);

	public string Name { get; }
}
