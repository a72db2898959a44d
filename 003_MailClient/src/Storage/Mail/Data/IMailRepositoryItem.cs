namespace MailClient.Storage.Mail.Data;

public interface IMailRepositoryItem
{
}
