namespace MailClient.UI.Notifications;

public class TextNotification
{
}
