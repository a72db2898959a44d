// Stand-in for macOS AppKit's NSScroller: a scroll bar of a scroll view.
namespace AppKit;

public class NSScroller : NSView
{
	/// <summary>
	/// Windows Forms scroll bars always show, which is the legacy style.
	/// </summary>
	public static NSScrollerStyle PreferredScrollerStyle => NSScrollerStyle.Legacy;

	public NSControlSize ControlSize { get; set; }
}
