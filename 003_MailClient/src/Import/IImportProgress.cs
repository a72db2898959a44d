namespace MailClient.Import;

public interface IImportProgress
{
}
