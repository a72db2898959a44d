namespace MailClient.UI.Notifications;

public class FormTextNotification
{
}
