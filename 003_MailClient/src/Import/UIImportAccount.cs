namespace MailClient.Import;

public class UIImportAccount
{
}
