namespace MailClient.Net;

public static class NetworkAvailability
{
}
