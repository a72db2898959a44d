namespace MailClient.UI.Notifications;

public class FormTouchNotification
{
}
