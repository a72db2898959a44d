namespace MailClient.DbBackup;

public class FormBackup
{
}
