namespace Xilium.CefGlue;

public class CefResponse
{
}
