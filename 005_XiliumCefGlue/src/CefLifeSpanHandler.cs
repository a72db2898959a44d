namespace Xilium.CefGlue;

public class CefLifeSpanHandler
{
}
