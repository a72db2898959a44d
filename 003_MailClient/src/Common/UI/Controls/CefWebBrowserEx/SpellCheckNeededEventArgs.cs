namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A word of the document is to be checked; the handler sets IsMisspelled. Raised off the UI
/// thread.
/// </summary>
public class SpellCheckNeededEventArgs : EventArgs
{
	public SpellCheckNeededEventArgs(string word)
	{
		Word = word;
	}

	public string Word { get; }

	public bool IsMisspelled { get; set; }
}
