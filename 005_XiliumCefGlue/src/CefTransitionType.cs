namespace Xilium.CefGlue;

/// <summary>
/// How a navigation came about: a source value in the low byte, qualifier flags above it.
/// </summary>
[Flags]
public enum CefTransitionType
{
	Link = 0,
	Explicit = 1,
	FormSubmit = 7,
	Reload = 8,
	SourceMask = 0xFF,
	ForwardBackFlag = 0x01000000,
}
