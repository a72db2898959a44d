// Stand-in for macOS WebKit's WebFrameEventArgs: the frame of a frame load event.
namespace WebKit;

public class WebFrameEventArgs : EventArgs
{
	public WebFrameEventArgs(WebFrame forFrame)
	{
		ForFrame = forFrame;
	}

	public WebFrame ForFrame { get; }
}
