namespace MailClient.Import;

public interface IImportTarget
{
}
