// Stand-in for macOS AppKit's NSApplicationPresentationOptions: the presentation state of the application.
namespace AppKit;

[Flags]
public enum NSApplicationPresentationOptions : ulong
{
	Default = 0,
	FullScreen = 1 << 10,
}
