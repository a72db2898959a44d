namespace Xilium.CefGlue;

public class CefWebClient
{
}
