namespace Xilium.CefGlue;

public enum CefEventFlags
{
	None,
}
