using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// Lets the owner answer a request itself by setting Handler.
/// </summary>
public class ResourceHandlerEventArgs : EventArgs
{
	public ResourceHandlerEventArgs(CefFrame frame, CefRequest request)
	{
		Frame = frame;
		Request = request;
	}

	public CefFrame Frame { get; }

	public CefRequest Request { get; }

	public CefResourceHandler Handler { get; set; }
}
