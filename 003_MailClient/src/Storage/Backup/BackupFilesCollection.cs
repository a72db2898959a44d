namespace MailClient.Storage.Backup;

public class BackupFilesCollection
{
}
