namespace MailClient.Import;

public class Importer
{
}
