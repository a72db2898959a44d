// Stand-in for macOS AppKit's NSMenuDelegate: the delegate of a menu; its methods are callbacks that do nothing unless overridden.
using Foundation;

namespace AppKit;

public class NSMenuDelegate : NSObject
{
	public virtual void MenuWillHighlightItem(NSMenu menu, NSMenuItem item)
	{
	}

	public virtual void MenuWillOpen(NSMenu menu)
	{
	}
}
