namespace Xilium.CefGlue;

public class CefSchemeRegistrar
{
}
