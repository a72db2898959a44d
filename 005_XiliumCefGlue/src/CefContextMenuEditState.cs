namespace Xilium.CefGlue;

public enum CefContextMenuEditState
{
	CanCopy,
}
