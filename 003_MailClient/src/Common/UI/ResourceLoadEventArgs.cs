using Xilium.CefGlue;

namespace MailClient.Common.UI;

/// <summary>
/// A browser frame is about to load a resource; handlers may change the request or cancel it
/// through Action (which starts as
/// the browser's default answer).
/// </summary>
public class ResourceLoadEventArgs : EventArgs
{
	public CefFrame Frame { get; }

	public CefRequest Request { get; }

	public CefReturnValue Action { get; set; }

	public ResourceLoadEventArgs(CefFrame frame, CefRequest request, CefReturnValue action)
	{
		Frame = frame;
		Request = request;
		Action = action;
	}
}
