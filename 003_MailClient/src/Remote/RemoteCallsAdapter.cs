namespace MailClient.Remote;

public class RemoteCallsAdapter
{
}
