// Stand-in for macOS WebKit's WebUIDelegate: the delegate for a web view's user interface; its methods are callbacks.
using AppKit;
using Foundation;

namespace WebKit;

public class WebUIDelegate : NSObject
{
	/// <summary>
	/// The items of the context menu for the element; the default items unless overridden.
	/// </summary>
	public virtual NSMenuItem[] UIGetContextMenuItems(WebView sender, NSDictionary forElement, NSMenuItem[] defaultMenuItems) => defaultMenuItems;
}
