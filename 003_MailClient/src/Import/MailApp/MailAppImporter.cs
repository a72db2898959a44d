namespace MailClient.Import.MailApp;

public class MailAppImporter
{
}
