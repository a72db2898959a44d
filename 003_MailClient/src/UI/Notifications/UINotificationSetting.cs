namespace MailClient.UI.Notifications;

public class UINotificationSetting
{
}
