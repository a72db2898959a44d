namespace MailClient.UI.Notifications;

public class FormFileTransferNotification
{
}
