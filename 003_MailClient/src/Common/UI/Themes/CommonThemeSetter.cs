namespace MailClient.Common.UI.Themes;

public static class CommonThemeSetter
{
}
