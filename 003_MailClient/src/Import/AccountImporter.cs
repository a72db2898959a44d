namespace MailClient.Import;

public class AccountImporter
{
}
