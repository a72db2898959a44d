// Stand-in for macOS AppKit's NSSelectionAffinity: on which side of a line break a selection sits.
namespace AppKit;

public enum NSSelectionAffinity : ulong
{
	Upstream = 0,
	Downstream = 1,
}
