// Stand-in for macOS AppKit's NSEventModifierMask: the modifier keys of an event or key equivalent.
namespace AppKit;

[Flags]
public enum NSEventModifierMask : ulong
{
	ShiftKeyMask = 1 << 17,
	ControlKeyMask = 1 << 18,
	AlternateKeyMask = 1 << 19,
	CommandKeyMask = 1 << 20,
}
