using System.ComponentModel;
using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A resource about to be requested; setting Cancel stops the request.
/// </summary>
public class ResourceLoadEventArgs : CancelEventArgs
{
	public ResourceLoadEventArgs(CefFrame frame, CefRequest request)
	{
		Frame = frame;
		Request = request;
	}

	public CefFrame Frame { get; }

	public CefRequest Request { get; }

	/// <summary>
	/// Cancel stops the request like setting Cancel does.
	/// </summary>
	public CefReturnValue Action { get; set; } = CefReturnValue.Continue;
}
