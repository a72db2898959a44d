/*
 * Four file dialog modes, numbered 0 to 3 in declaration order.
 */
namespace Xilium.CefGlue;

public enum CefFileDialogMode
{
	Open,
	OpenMultiple,
	OpenFolder,
	Save,
}
