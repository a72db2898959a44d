namespace MailClient.Settings.Client;

public class HttpClientLoggingHandler
{
}
