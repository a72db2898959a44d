namespace MailClient.UI.Notifications;

public class FileTransferInfo
{
}
