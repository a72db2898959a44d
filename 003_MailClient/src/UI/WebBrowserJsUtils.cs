namespace MailClient.UI;

public static class WebBrowserJsUtils
{
}
