using Xilium.CefGlue;

namespace MailClient.Common.UI;

/// <summary>
/// A browser frame finished loading, with the HTTP status of its document (negative for a load
/// error).
/// </summary>
public class LoadEndEventArgs : EventArgs
{
	public CefFrame Frame { get; }

	public int HttpStatusCode { get; }

	public LoadEndEventArgs(CefFrame frame, int httpStatusCode)
	{
		Frame = frame;
		HttpStatusCode = httpStatusCode;
	}
}
