namespace MailClient.Import;

public class ImportQueue
{
}
