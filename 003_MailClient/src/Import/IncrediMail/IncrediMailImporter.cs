namespace MailClient.Import.IncrediMail;

public class IncrediMailImporter
{
}
