namespace MailClient.Import;

public class OlmFileImporter
{
}
