namespace Xilium.CefGlue;

public class CefRequest
{
}
