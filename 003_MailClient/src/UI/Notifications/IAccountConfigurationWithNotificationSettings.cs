using MailClient.UI.Forms;

namespace MailClient.UI.Notifications;

/// <summary>
/// An account configuration that keeps its own notification choices, one entry per kind of
/// notification (keyed by the handler's settings name).
/// </summary>
public interface IAccountConfigurationWithNotificationSettings
{
	NotificationSettingCollection NotificationSettings { get; }
}
