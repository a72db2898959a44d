namespace Xilium.CefGlue;

public interface IDragDropDelegate
{
}
