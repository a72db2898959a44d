// Stand-in for macOS WebKit (the legacy WebView API) (the macOS host that these machines lack).
namespace WebKit;

public enum WebNavigationType
{
	BackForward,
	FormResubmitted,
	FormSubmitted,
	LinkClicked,
	Other,
	Reload,
}
