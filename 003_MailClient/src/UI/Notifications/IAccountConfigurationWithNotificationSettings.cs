namespace MailClient.UI.Notifications;

public interface IAccountConfigurationWithNotificationSettings
{
}
