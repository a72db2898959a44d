namespace MailClient;

public class FileTransferRequestEventArgs : EventArgs
{
}
