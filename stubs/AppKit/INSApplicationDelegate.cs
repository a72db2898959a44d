// Stand-in for macOS AppKit's INSApplicationDelegate: the protocol of the application's delegate.
namespace AppKit;

public interface INSApplicationDelegate
{
}
