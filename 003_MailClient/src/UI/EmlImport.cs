namespace MailClient.UI;

public class EmlImport
{
}
