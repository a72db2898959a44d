namespace MailClient.UI.Notifications;

public class MailItemWithNotificationData
{
}
