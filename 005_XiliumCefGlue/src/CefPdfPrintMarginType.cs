/*
 * Four margin choices, numbered 0 to 3; Default is 0.
 */
namespace Xilium.CefGlue;

public enum CefPdfPrintMarginType
{
	Default,
	None,
	Minimum,
	Custom,
}
