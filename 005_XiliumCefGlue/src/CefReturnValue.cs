namespace Xilium.CefGlue;

public class CefReturnValue
{
}
