using System.ComponentModel;
using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// A load of a frame about to happen; setting Cancel stops it.
/// </summary>
public class LoadEventArgs : CancelEventArgs
{
	public LoadEventArgs(CefFrame frame, CefRequest request)
	{
		Frame = frame;
		Request = request;
	}

	public CefFrame Frame { get; }

	public CefRequest Request { get; }
}
