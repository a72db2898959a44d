namespace MailClient.Avatar;

public static class DateTimeServiceFactory
{
}
