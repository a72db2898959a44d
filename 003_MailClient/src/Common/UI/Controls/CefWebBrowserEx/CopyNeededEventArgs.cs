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

	/// <summary>The id of the stored item the selection was copied from, when the page shows one.</summary>
	public string? ItemId { get; set; }

	/// <summary>The folder of the item the selection was copied from, when known.</summary>
	public MailClient.Storage.Application.Folder? Folder { get; set; }
}
