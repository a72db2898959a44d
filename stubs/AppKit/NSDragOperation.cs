// Stand-in for macOS AppKit's NSDragOperation: what a drag and drop does.
namespace AppKit;

[Flags]
public enum NSDragOperation : ulong
{
	None = 0,
}
