namespace Xilium.CefGlue;

public class CefSettings
{
}
