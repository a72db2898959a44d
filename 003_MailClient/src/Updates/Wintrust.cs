namespace MailClient.Updates;

public static class Wintrust
{
}
