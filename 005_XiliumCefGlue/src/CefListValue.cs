namespace Xilium.CefGlue;

public class CefListValue
{
}
