// Stand-in for macOS Foundation's NSUserNotification: a notification for the user notification center; it keeps its texts, buttons and user info.
namespace Foundation;

public class NSUserNotification : NSObject
{
	public string? Title { get; set; }

	public string? Subtitle { get; set; }

	public string? InformativeText { get; set; }

	public string? Identifier { get; set; }

	public bool HasActionButton { get; set; }

	public string? ActionButtonTitle { get; set; }

	public string? OtherButtonTitle { get; set; }

	public bool HasReplyButton { get; set; }

	public string? ResponsePlaceholder { get; set; }

	public NSUserNotificationAction[]? AdditionalActions { get; set; }

	public NSDictionary? UserInfo { get; set; }

	/// <summary>
	/// How the user activated the notification; set by the notification center.
	/// </summary>
	public NSUserNotificationActivationType ActivationType { get; internal set; }

	/// <summary>
	/// The user's reply, when the reply button was used.
	/// </summary>
	public NSAttributedString? Response { get; internal set; }

	public NSUserNotificationAction? AdditionalActivationAction { get; internal set; }

	public bool Presented { get; internal set; }
}
