// Stand-in for macOS AppKit's INSDraggingInfo: the information of a drag session handed to a drag destination.
using ObjCRuntime;

namespace AppKit;

public interface INSDraggingInfo
{
	NativeHandle Handle { get; }
}
