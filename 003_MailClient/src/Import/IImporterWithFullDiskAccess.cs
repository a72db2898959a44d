namespace MailClient.Import;

public interface IImporterWithFullDiskAccess
{
}
