// Stand-in for macOS UserNotifications' UNNotificationAction: a button of a notification.
using Foundation;

namespace UserNotifications;

public class UNNotificationAction : NSObject
{
	protected UNNotificationAction(string identifier, string title, UNNotificationActionOptions options)
	{
		Identifier = identifier;
		Title = title;
		Options = options;
	}

	/// <summary>
	/// A null identifier or title is kept here; the Xamarin binding throws ArgumentNullException.
	/// </summary>
	public static UNNotificationAction FromIdentifier(string identifier, string title, UNNotificationActionOptions options) => new UNNotificationAction(identifier, title, options);

	public string Identifier { get; }

	public string Title { get; }

	public UNNotificationActionOptions Options { get; }
}
