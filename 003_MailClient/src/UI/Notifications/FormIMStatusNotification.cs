namespace MailClient.UI.Notifications;

public class FormIMStatusNotification
{
}
