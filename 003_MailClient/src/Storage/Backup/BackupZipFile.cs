namespace MailClient.Storage.Backup;

public class BackupZipFile
{
}
