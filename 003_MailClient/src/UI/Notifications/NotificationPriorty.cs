namespace MailClient.UI.Notifications;

public class NotificationPriorty
{
}
