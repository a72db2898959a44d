namespace MailClient.Remote;

public class RemoteCallException : Exception
{
}
