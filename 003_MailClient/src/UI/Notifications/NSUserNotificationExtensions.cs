using Foundation;

namespace MailClient.UI.Notifications;

/// <summary>
/// What the system notification presenter keeps on a user notification: the values it puts in
/// the notification's user info (tag, item id, sound) read back, and the two switches of the
/// notification that AppKit has only as private properties.
/// </summary>
internal static class NSUserNotificationExtensions
{
	/// <summary>
	/// Shows the notification's buttons also when the user's alert style is a banner.
	/// </summary>
	public static void ShowsButtons(this NSUserNotification notification, bool show)
	{
		notification.SetValueForKey(NSNumber.FromBoolean(show), new NSString("_showsButtons"));
	}

	/// <summary>
	/// Offers the additional actions in a menu on the action button, always.
	/// </summary>
	public static void AlwaysShowAlternateActionMenu(this NSUserNotification notification, bool show)
	{
		notification.SetValueForKey(NSNumber.FromBoolean(show), new NSString("_alwaysShowAlternateActionMenu"));
	}

	/// <summary>
	/// The string stored under <paramref name="key"/> in the notification's user info; null when
	/// there is none.
	/// </summary>
	public static string? UserInfoString(this NSUserNotification notification, string key)
	{
		return notification.UserInfo?[key]?.ToString();
	}

	/// <summary>
	/// The tag the presenter gave the notification when delivering it.
	/// </summary>
	public static string? Tag(this NSUserNotification notification)
	{
		return notification.UserInfoString(SystemNotificationPresenter.TagKey);
	}

	/// <summary>
	/// The id of the item (mail, event...) the notification tells about; null when none.
	/// </summary>
	public static string? ItemId(this NSUserNotification notification)
	{
		return notification.UserInfoString(SystemNotificationPresenter.ItemIdKey);
	}

	/// <summary>
	/// True when the presenter stored a sound to play with the notification, given in
	/// <paramref name="soundPath"/>.
	/// </summary>
	public static bool ShouldPlaySound(this NSUserNotification notification, out string soundPath)
	{
		soundPath = notification.UserInfoString(SystemNotificationPresenter.SoundPathKey) ?? string.Empty;
		return soundPath.Length > 0;
	}
}
