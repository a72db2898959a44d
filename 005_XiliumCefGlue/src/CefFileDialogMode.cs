namespace Xilium.CefGlue;

public class CefFileDialogMode
{
}
