/*
 * Seven key names declared alphabetically, so DELETE is 0 and UP is 6.
 */
namespace Xilium.CefGlue;

public enum VirtualKeyShort
{
	DELETE,
	DOWN,
	ESCAPE,
	LEFT,
	RIGHT,
	TAB,
	UP,
}
