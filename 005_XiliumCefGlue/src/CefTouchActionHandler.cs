namespace Xilium.CefGlue;

public class CefTouchActionHandler
{
}
