namespace MailClient.Import;

public interface IImporterWithFolders
{
}
