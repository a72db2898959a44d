// Stand-in for the MacApi bridge's NSPipe: a pipe whose read end receives a task's output.
using Foundation;

namespace MacApi.AppKit;

public class NSPipe : NSObject
{
	public NSFileHandle ReadHandle { get; } = new NSFileHandle();
}
