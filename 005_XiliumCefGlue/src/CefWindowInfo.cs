using AppKit;
using ObjCRuntime;
using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// Where a new browser's view goes: a parent view handle and the rectangle within it.
/// </summary>
public sealed class CefWindowInfo
{
	public static CefWindowInfo Create() => new CefWindowInfo();

	public IntPtr ParentHandle { get; set; }

	public CefRectangle Bounds { get; set; }

	public void SetAsChild(IntPtr parentHandle, CefRectangle rect)
	{
		ParentHandle = parentHandle;
		Bounds = rect;
	}

	/// <summary>
	/// Adds the view to the parent view behind ParentHandle, sized to Bounds. A handle with no
	/// native view behind it leaves the view unparented.
	/// </summary>
	internal void Attach(WebView view)
	{
		if (Runtime.GetNSObject(ParentHandle) is NSView parent)
		{
			view.Frame = new CoreGraphics.CGRect(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
			parent.AddSubview(view);
		}
	}
}
