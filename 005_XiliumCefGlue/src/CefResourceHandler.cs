namespace Xilium.CefGlue;

public class CefResourceHandler
{
}
