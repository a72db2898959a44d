// Stand-in for macOS AppKit's INSDraggingDestination: marks a view that takes drops (its methods are exported by the view).
namespace AppKit;

public interface INSDraggingDestination
{
}
