namespace Xilium.CefGlue;

public class CefMouseEvent
{
}
