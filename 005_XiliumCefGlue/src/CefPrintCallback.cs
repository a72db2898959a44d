namespace Xilium.CefGlue;

public class CefPrintCallback
{
}
