namespace Xilium.CefGlue;

public class CefDragOperationsMask
{
}
