// Stand-in for macOS WebKit's WebFrameTitleEventArgs: the title a frame's page received.
namespace WebKit;

public class WebFrameTitleEventArgs : EventArgs
{
	public WebFrameTitleEventArgs(string title, WebFrame forFrame)
	{
		Title = title;
		ForFrame = forFrame;
	}

	public string Title { get; }

	public WebFrame ForFrame { get; }
}
