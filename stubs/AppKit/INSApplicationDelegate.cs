// Stand-in for macOS AppKit's INSApplicationDelegate: the protocol of the application's delegate.
using ObjCRuntime;

namespace AppKit;

public interface INSApplicationDelegate
{
	NativeHandle Handle { get; }
}
