namespace Xilium.CefGlue;

public class CefLoadHandler
{
}
