namespace MailClient.UI.Notifications;

public class FormUpdateNotification
{
}
