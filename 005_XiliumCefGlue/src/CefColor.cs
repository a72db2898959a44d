namespace Xilium.CefGlue;

public class CefColor
{
}
