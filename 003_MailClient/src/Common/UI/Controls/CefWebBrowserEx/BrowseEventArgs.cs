using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A navigation about to happen; setting Cancel stops it.
/// </summary>
public class BrowseEventArgs : LoadEventArgs
{
	public BrowseEventArgs(CefFrame frame, CefRequest request, bool userGesture, bool isRedirect)
		: base(frame, request)
	{
		UserGesture = userGesture;
		IsRedirect = isRedirect;
	}

	public string Url => Request?.Url;

	public bool UserGesture { get; }

	public bool IsRedirect { get; }
}
