namespace MailClient.Import;

public class IcsImport
{
}
