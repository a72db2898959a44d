/*
 * Three script dialog kinds, numbered 0 to 2 in order.
 */
namespace Xilium.CefGlue;

public enum CefJSDialogType
{
	Alert,
	Confirm,
	Prompt,
}
