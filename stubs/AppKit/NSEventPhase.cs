// Stand-in for macOS AppKit (the macOS host that these machines lack).
namespace AppKit;

public enum NSEventPhase
{
	Began,
	Changed,
	Ended,
	None,
}
