// Stand-in for macOS WebKit's WebFrameErrorEventArgs: the frame and the error of a failed load.
using Foundation;

namespace WebKit;

public class WebFrameErrorEventArgs : EventArgs
{
	public WebFrameErrorEventArgs(NSError error, WebFrame forFrame)
	{
		Error = error;
		ForFrame = forFrame;
	}

	public NSError Error { get; }

	public WebFrame ForFrame { get; }
}
