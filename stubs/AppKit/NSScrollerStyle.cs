// Stand-in for macOS AppKit's NSScrollerStyle: whether scrollers always show (legacy) or overlay the content.
namespace AppKit;

public enum NSScrollerStyle : long
{
	Legacy = 0,
	Overlay = 1,
}
