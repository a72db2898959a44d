namespace MailClient.UI.Controls;

public class CefWebBrowser
{
}
