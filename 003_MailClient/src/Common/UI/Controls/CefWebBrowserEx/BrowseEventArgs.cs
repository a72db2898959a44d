namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

public class BrowseEventArgs : System.ComponentModel.CancelEventArgs
{
}
