namespace MailClient;

public static class LibC
{
}
