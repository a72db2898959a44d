namespace Xilium.CefGlue;

public class CefCallback
{
}
