namespace Xilium.CefGlue;

public interface INSDraggingDestination
{
}
