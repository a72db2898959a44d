// Stand-in for macOS AppKit's NSApplicationActivationOptions: how an application is brought to the front.
namespace AppKit;

[Flags]
public enum NSApplicationActivationOptions : ulong
{
	ActivateAllWindows = 1,
	ActivateIgnoringOtherApps = 2,
}
