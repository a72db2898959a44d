namespace Xilium.CefGlue;

public class CefV8Value
{
}
