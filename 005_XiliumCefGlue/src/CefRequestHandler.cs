namespace Xilium.CefGlue;

public class CefRequestHandler
{
}
