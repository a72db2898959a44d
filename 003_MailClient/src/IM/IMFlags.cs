namespace MailClient.IM;

public interface IMFlags
{
}
