namespace Xilium.CefGlue;

public class CefJSDialogType
{
}
