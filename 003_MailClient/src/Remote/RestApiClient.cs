namespace MailClient.Remote;

public class RestApiClient
{
}
