/*
 * Carries the frame whose load failed, the numeric error code with its text, and the URL that
 * failed.
 */
namespace Xilium.CefGlue.WindowsForms;

public class LoadErrorEventArgs : EventArgs
{
	public LoadErrorEventArgs(CefFrame frame, int errorCode, string errorText, string failedUrl)
	{
		Frame = frame;
		ErrorCode = errorCode;
		ErrorText = errorText;
		FailedUrl = failedUrl;
	}

	public CefFrame Frame { get; }

	public int ErrorCode { get; }

	public string ErrorText { get; }

	public string FailedUrl { get; }
}
