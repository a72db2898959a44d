namespace Xilium.CefGlue;

public class CefValue
{
}
