using System.Windows.Forms;
using MailClient.Accounts;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Opens the links of chat messages.
/// </summary>
public static class BrowserUtils
{
	/// <summary>
	/// Opens the link in the browser of the system. Links without a scheme are taken as web
	/// addresses; the account of the chat is where the link came from.
	/// </summary>
	public static void BrowseLink(IWin32Window? owner, string url, IIMAccount? account)
	{
		if (string.IsNullOrWhiteSpace(url))
			return;
		string link = url.Trim();
		if (!Uri.TryCreate(link, UriKind.Absolute, out Uri? uri))
		{
			if (!Uri.TryCreate("http://" + link, UriKind.Absolute, out uri))
				return;
		}
		URLHelper.OpenUrl(uri.AbsoluteUri);
	}
}
