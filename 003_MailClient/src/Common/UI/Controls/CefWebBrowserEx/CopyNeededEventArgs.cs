namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A copy of the selection was asked for: Html is the selected HTML, which a handler may change; a
/// handler that does the copy itself sets Handled.
/// </summary>
public class CopyNeededEventArgs : EventArgs
{
	public CopyNeededEventArgs(string html)
	{
		Html = html;
	}

	public string Html { get; set; }

	public bool Handled { get; set; }
}
