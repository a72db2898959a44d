namespace Xilium.CefGlue;

/// <summary>
/// Answer of a before-resource-load handler.
/// </summary>
public enum CefReturnValue
{
	Cancel = 0,
	Continue = 1,
	ContinueAsync = 2,
}
