namespace Xilium.CefGlue;

public class CefSchemeHandlerFactory
{
}
