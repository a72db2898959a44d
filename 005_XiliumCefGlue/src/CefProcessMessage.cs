namespace Xilium.CefGlue;

public class CefProcessMessage
{
}
