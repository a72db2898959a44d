namespace MailClient.Import.Version6;

public class Version6Importer
{
}
