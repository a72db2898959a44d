/*
 * Per-kind choice: Custom turns on, Default follows the application, None turns off.
 */
namespace MailClient.UI.Notifications;

public enum NotificationSettingValue
{
	Custom,
	Default,
	None,
}
