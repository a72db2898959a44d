namespace MailClient.Import;

public class WabImporter
{
}
