namespace MailClient.Import;

public class CsvImport
{
}
