namespace MailClient.Common.UI;

public class BackupTask
{
}
