namespace MailClient.Storage.Application;

public class FolderEventArgs : EventArgs
{
}
