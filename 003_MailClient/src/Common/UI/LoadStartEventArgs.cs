using Xilium.CefGlue;

namespace MailClient.Common.UI;

/// <summary>
/// A browser frame started loading.
/// </summary>
public class LoadStartEventArgs : EventArgs
{
	public CefFrame Frame { get; }

	public LoadStartEventArgs(CefFrame frame)
	{
		Frame = frame;
	}
}
