namespace MailClient;

public class TemporaryFilesManager
{
}
