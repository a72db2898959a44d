namespace Xilium.CefGlue;

public class CefWindowInfo
{
}
