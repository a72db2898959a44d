namespace MailClient.Import;

public class ImportException : Exception
{
}
