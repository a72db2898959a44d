namespace Xilium.CefGlue;

public class CefRenderProcessHandler
{
}
