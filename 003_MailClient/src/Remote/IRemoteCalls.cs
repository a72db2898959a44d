namespace MailClient.Remote;

public interface IRemoteCalls
{
}
