// Stand-in for macOS AppKit's NSScrollView: a view that scrolls its content, with its two scrollers.
namespace AppKit;

public class NSScrollView : NSView
{
	public NSScroller? VerticalScroller { get; set; }

	public NSScroller? HorizontalScroller { get; set; }
}
