namespace Xilium.CefGlue;

public class CefFrame
{
}
