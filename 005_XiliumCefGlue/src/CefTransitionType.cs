namespace Xilium.CefGlue;

public enum CefTransitionType
{
	Explicit,
	FormSubmit,
	ForwardBackFlag,
	Link,
	Reload,
}
