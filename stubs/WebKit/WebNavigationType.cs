// Stand-in for macOS WebKit's WebNavigationType: what started a navigation (the value of WebActionNavigationTypeKey).
namespace WebKit;

public enum WebNavigationType
{
	LinkClicked = 0,
	FormSubmitted = 1,
	BackForward = 2,
	Reload = 3,
	FormResubmitted = 4,
	Other = 5,
}
