namespace MailClient.Import;

public class PstImporter
{
}
