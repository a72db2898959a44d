namespace MailClient;

public static class BugMeSender
{
}
