namespace MailClient.Import;

public interface IImportAccount
{
}
