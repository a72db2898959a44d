namespace MailClient;

public static class CefExceptions
{
}
