namespace MailClient.IM;

public interface IOnlineStatusLocalizer
{
}
