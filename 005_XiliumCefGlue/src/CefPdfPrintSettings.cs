namespace Xilium.CefGlue;

public class CefPdfPrintSettings
{
}
