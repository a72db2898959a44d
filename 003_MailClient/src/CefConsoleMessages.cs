namespace MailClient;

public static class CefConsoleMessages
{
}
