namespace Xilium.CefGlue;

/// <summary>
/// Kind of media element a context menu was opened on.
/// </summary>
public enum CefContextMenuMediaType
{
	None,
	Image,
	Video,
	Audio,
	File,
	Plugin,
}
