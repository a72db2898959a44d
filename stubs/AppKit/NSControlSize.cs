// Stand-in for macOS AppKit's NSControlSize: the size class of a control.
namespace AppKit;

public enum NSControlSize : ulong
{
	Regular = 0,
	Small = 1,
}
