namespace Xilium.CefGlue;

public class CefRange
{
}
