namespace MailClient.Import.DataFile;

public class DataFileImport
{
}
