namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A copy was asked for; a handler that does the copy itself sets Handled.
/// </summary>
public class CopyNeededEventArgs : EventArgs
{
	public bool Handled { get; set; }
}
