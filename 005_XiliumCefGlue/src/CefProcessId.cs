/*
 * Two process sides: Browser is 0 and Renderer is 1.
 */
namespace Xilium.CefGlue;

public enum CefProcessId
{
	Browser,
	Renderer,
}
