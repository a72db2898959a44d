namespace MailClient.UI.Controls;

public static class BrowserSettings
{
}
