namespace MailClient.UI.Controls;

public class FileTransferProgressEventArgs : EventArgs
{
}
