namespace MailClient.Settings;

public static class CommonUISettings
{
}
