// Stand-in for macOS UserNotifications' UNNotificationCategory: a kind of notification with its actions.
using Foundation;

namespace UserNotifications;

public class UNNotificationCategory : NSObject
{
	private UNNotificationCategory(string identifier, UNNotificationAction[] actions, string[] intentIdentifiers, UNNotificationCategoryOptions options)
	{
		Identifier = identifier;
		Actions = actions;
		IntentIdentifiers = intentIdentifiers;
		Options = options;
	}

	/// <summary>
	/// Null arguments are stored as given here, unlike the Xamarin binding, which throws
	/// ArgumentNullException.
	/// </summary>
	public static UNNotificationCategory FromIdentifier(string identifier, UNNotificationAction[] actions, string[] intentIdentifiers, UNNotificationCategoryOptions options) =>
		new UNNotificationCategory(identifier, actions, intentIdentifiers, options);

	public string Identifier { get; }

	public UNNotificationAction[] Actions { get; }

	public string[] IntentIdentifiers { get; }

	public UNNotificationCategoryOptions Options { get; }
}
