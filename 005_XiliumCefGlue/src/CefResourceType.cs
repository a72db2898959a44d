/*
 * Three kinds of resource: main frame, subframe, or subresource.
 */
namespace Xilium.CefGlue;

public enum CefResourceType
{
	MainFrame,
	SubFrame,
	SubResource,
}
