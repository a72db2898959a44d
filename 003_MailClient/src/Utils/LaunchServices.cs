namespace MailClient.Utils;

public static class LaunchServices
{
}
