namespace MailClient.UI;

public class FileTransferEventArgs : EventArgs
{
}
