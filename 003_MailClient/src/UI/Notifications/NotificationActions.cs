// The notification handlers name the shared Yes and No actions of the notification buttons
// without qualification.
global using static MailClient.UI.Notifications.NotificationActions;

namespace MailClient.UI.Notifications;

/// <summary>
/// The action names shared by the handlers' buttons (see NotificationVisual): the
/// presenters report the action of the button the user pressed.
/// </summary>
public static class NotificationActions
{
	public const string ACTION_YES = "yes";
	public const string ACTION_NO = "no";
}
