namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

public class CefWebBrowserEx : System.Windows.Forms.Control
{
}
