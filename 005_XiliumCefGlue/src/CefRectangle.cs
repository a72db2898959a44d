namespace Xilium.CefGlue;

public enum CefRectangle
{
	Empty,
}
