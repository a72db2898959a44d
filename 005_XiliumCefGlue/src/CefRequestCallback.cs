namespace Xilium.CefGlue;

public class CefRequestCallback
{
}
