namespace Xilium.CefGlue;

public class CefWebClientEx
{
}
