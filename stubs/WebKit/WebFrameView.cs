// Stand-in for macOS WebKit's WebFrameView: the view that shows a frame (its scroll view holds the page).
using AppKit;

namespace WebKit;

public class WebFrameView : NSView
{
	internal WebFrameView()
	{
		AddSubview(new NSScrollView());
	}
}
