// Stand-in for macOS AppKit's NSApplicationTerminateReply: the answer to a request to quit.
namespace AppKit;

public enum NSApplicationTerminateReply : ulong
{
	Cancel = 0,
	Now = 1,
}
