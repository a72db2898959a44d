/*
 * Two focus sources: Navigation is 0 and System is 1.
 */
namespace Xilium.CefGlue;

public enum CefFocusSource
{
	Navigation,
	System,
}
