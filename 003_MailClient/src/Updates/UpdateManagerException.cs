namespace MailClient.Updates;

public class UpdateManagerException : Exception
{
}
