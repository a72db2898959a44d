namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

public class BeforeContextMenuOpenEventArgs : System.ComponentModel.CancelEventArgs
{
}
