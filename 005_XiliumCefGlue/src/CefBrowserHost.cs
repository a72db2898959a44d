namespace Xilium.CefGlue;

public class CefBrowserHost
{
}
