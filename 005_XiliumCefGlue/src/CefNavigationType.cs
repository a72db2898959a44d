/*
 * Six navigation kinds, numbered 0 to 5 in declaration order.
 */
namespace Xilium.CefGlue;

public enum CefNavigationType
{
	BackForward,
	FormResubmitted,
	FormSubmitted,
	LinkClicked,
	Other,
	Reload,
}
