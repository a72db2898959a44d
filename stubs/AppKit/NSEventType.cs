// Stand-in for macOS AppKit's NSEventType: the kind of an event.
namespace AppKit;

public enum NSEventType : ulong
{
	KeyDown = 10,
	ScrollWheel = 22,
}
