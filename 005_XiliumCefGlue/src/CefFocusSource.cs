namespace Xilium.CefGlue;

public class CefFocusSource
{
}
