namespace Xilium.CefGlue;

public interface INSDraggingInfo
{
}
