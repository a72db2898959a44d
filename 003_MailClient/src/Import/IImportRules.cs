namespace MailClient.Import;

public interface IImportRules
{
}
