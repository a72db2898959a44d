namespace Xilium.CefGlue;

public class CefPdfPrintCallback
{
}
