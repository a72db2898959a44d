// Stand-in for macOS UserNotifications' UNTextInputNotificationAction: a notification button that takes a text reply.
namespace UserNotifications;

public class UNTextInputNotificationAction : UNNotificationAction
{
	private UNTextInputNotificationAction(string identifier, string title, UNNotificationActionOptions options, string textInputButtonTitle, string textInputPlaceholder)
		: base(identifier, title, options)
	{
		TextInputButtonTitle = textInputButtonTitle;
		TextInputPlaceholder = textInputPlaceholder;
	}

	/// <summary>
	/// Null strings are stored as given here, unlike the Xamarin binding, which throws
	/// ArgumentNullException.
	/// </summary>
	public static UNTextInputNotificationAction FromIdentifier(string identifier, string title, UNNotificationActionOptions options, string textInputButtonTitle, string textInputPlaceholder) =>
		new UNTextInputNotificationAction(identifier, title, options, textInputButtonTitle, textInputPlaceholder);

	public string TextInputButtonTitle { get; }

	public string TextInputPlaceholder { get; }
}
