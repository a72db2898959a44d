/*
 * Three-way value: Default, or explicitly Disabled or Enabled.
 */
namespace Xilium.CefGlue;

public enum CefState
{
	Default,
	Disabled,
	Enabled,
}
