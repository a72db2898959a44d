// Stand-in for macOS WebKit's WebFrameJavaScriptContextEventArgs: the frame whose script context was created.
namespace WebKit;

public class WebFrameJavaScriptContextEventArgs : EventArgs
{
	public WebFrameJavaScriptContextEventArgs(WebFrame frame)
	{
		Frame = frame;
	}

	public WebFrame Frame { get; }
}
