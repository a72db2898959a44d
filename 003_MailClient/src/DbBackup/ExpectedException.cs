namespace MailClient.DbBackup;

public class ExpectedException : Exception
{
}
