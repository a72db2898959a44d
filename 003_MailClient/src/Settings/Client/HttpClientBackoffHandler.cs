namespace MailClient.Settings.Client;

public class HttpClientBackoffHandler
{
}
