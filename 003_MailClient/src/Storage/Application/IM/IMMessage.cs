namespace MailClient.Storage.Application.IM;

public interface IMMessage
{
}
