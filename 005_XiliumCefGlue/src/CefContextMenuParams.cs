namespace Xilium.CefGlue;

public class CefContextMenuParams
{
}
