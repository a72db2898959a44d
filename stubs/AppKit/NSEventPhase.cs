// Stand-in for macOS AppKit's NSEventPhase: the phase of a gesture or momentum scroll.
namespace AppKit;

[Flags]
public enum NSEventPhase : ulong
{
	None = 0,
	Began = 1,
	Changed = 4,
	Ended = 8,
}
