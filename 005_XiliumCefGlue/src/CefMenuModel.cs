namespace Xilium.CefGlue;

public class CefMenuModel
{
}
