namespace MailClient.UI.Notifications;

public class NotificationSetting
{
}
