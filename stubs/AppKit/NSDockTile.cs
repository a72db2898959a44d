// Stand-in for macOS AppKit's NSDockTile: the application's Dock icon; the badge text is kept (there is no Dock to show it).
using Foundation;

namespace AppKit;

public class NSDockTile : NSObject
{
	public string? BadgeLabel { get; set; }
}
