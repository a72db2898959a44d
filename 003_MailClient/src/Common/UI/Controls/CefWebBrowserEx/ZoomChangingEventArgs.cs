namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

public class ZoomChangingEventArgs : EventArgs
{
}
