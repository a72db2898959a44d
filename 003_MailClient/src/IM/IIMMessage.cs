namespace MailClient.IM;

public interface IIMMessage
{
}
