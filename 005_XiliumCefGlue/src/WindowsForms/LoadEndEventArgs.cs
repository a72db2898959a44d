/*
 * Carries the frame that finished loading and the HTTP status code reported for it.
 */
namespace Xilium.CefGlue.WindowsForms;

public class LoadEndEventArgs : EventArgs
{
	public LoadEndEventArgs(CefFrame frame, int httpStatusCode)
	{
		Frame = frame;
		HttpStatusCode = httpStatusCode;
	}

	public CefFrame Frame { get; }

	public int HttpStatusCode { get; }
}
