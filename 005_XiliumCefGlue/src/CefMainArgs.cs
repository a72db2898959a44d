namespace Xilium.CefGlue;

public class CefMainArgs
{
}
