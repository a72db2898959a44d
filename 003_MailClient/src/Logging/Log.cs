namespace MailClient.Logging;

public static class Log
{
}
