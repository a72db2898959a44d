using System.ComponentModel;
using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A navigation about to happen; setting Cancel stops it.
/// </summary>
public class BrowseEventArgs : CancelEventArgs
{
	public BrowseEventArgs(CefFrame frame, CefRequest request, bool userGesture, bool isRedirect)
	{
		Frame = frame;
		Request = request;
		UserGesture = userGesture;
		IsRedirect = isRedirect;
	}

	public CefFrame Frame { get; }

	public CefRequest Request { get; }

	public string Url => Request?.Url;

	public bool UserGesture { get; }

	public bool IsRedirect { get; }
}
