// Stand-in for macOS WebKit's WebFrameScriptFrameEventArgs: a frame and its window script object.
namespace WebKit;

public class WebFrameScriptFrameEventArgs : EventArgs
{
	public WebFrameScriptFrameEventArgs(WebScriptObject windowObject, WebFrame forFrame)
	{
		WindowObject = windowObject;
		ForFrame = forFrame;
	}

	public WebScriptObject WindowObject { get; }

	public WebFrame ForFrame { get; }
}
