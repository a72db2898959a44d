// Stand-in for macOS AppKit's NSCellStateValue: the check state of a menu item or cell.
namespace AppKit;

public enum NSCellStateValue : long
{
	Off = 0,
	On = 1,
}
