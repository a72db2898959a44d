namespace Xilium.CefGlue;

public enum CefPdfPrintMarginType
{
	Custom,
}
