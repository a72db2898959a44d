namespace MailClient.Import;

public class OutlookImporter
{
}
