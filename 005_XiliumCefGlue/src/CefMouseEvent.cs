namespace Xilium.CefGlue;

/// <summary>
/// A mouse position in view coordinates with the modifier keys held.
/// </summary>
public struct CefMouseEvent
{
	public int X { get; set; }
	public int Y { get; set; }
	public CefEventFlags Modifiers { get; set; }

	public CefMouseEvent(int x, int y, CefEventFlags modifiers)
	{
		X = x;
		Y = y;
		Modifiers = modifiers;
	}
}
