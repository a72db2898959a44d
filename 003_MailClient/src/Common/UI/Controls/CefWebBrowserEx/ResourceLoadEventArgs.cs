using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A resource about to be requested; setting Cancel stops the request.
/// </summary>
public class ResourceLoadEventArgs : LoadEventArgs
{
	public ResourceLoadEventArgs(CefFrame frame, CefRequest request)
		: base(frame, request)
	{
	}

	/// <summary>
	/// Cancel stops the request like setting Cancel does.
	/// </summary>
	public CefReturnValue Action { get; set; } = CefReturnValue.Continue;
}
