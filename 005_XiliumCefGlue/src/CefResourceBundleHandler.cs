namespace Xilium.CefGlue;

public class CefResourceBundleHandler
{
}
