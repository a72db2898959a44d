/*
 * One modifier key or mouse button bit per flag, combined with OR.
 */
namespace Xilium.CefGlue;

[Flags]
public enum CefEventFlags
{
	None = 0,
	CapsLockOn = 1 << 0,
	ShiftDown = 1 << 1,
	ControlDown = 1 << 2,
	AltDown = 1 << 3,
	LeftMouseButton = 1 << 4,
	MiddleMouseButton = 1 << 5,
	RightMouseButton = 1 << 6,
	CommandDown = 1 << 7,
}
