namespace MailClient.Protocols.CloudStorage;

public class CloudStorageActionProgressEventArgs : EventArgs
{
}
