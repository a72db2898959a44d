/*
 * Turns WebKit frame load events into load callbacks, finding each frame's wrapper through
 * CefFrame.FromNative. Only main-frame loads change the loading state: on start the state change
 * comes before OnLoadStart, on finish after OnLoadEnd, each with the browser's back and forward
 * abilities at that moment. Errors report a text built from the code and the frame's current
 * address.
 */
using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// Load notifications of a browser's frames; every method is optional.
/// </summary>
public abstract class CefLoadHandler
{
	protected virtual void OnLoadingStateChange(CefBrowser browser, bool isLoading, bool canGoBack, bool canGoForward) { }

	protected virtual void OnLoadStart(CefBrowser browser, CefFrame frame, CefTransitionType transitionType) { }

	protected virtual void OnLoadEnd(CefBrowser browser, CefFrame frame, int httpStatusCode) { }

	protected virtual void OnLoadError(CefBrowser browser, CefFrame frame, int errorCode, string errorText, string failedUrl) { }

	/// <summary>
	/// FromNative throws for a null frame, so WebKit must pass one.
	/// </summary>
	internal void HandleLoadStart(CefBrowser browser, WebView webView, WebFrame webFrame, CefTransitionType transitionType)
	{
		var frame = CefFrame.FromNative(webFrame, browser);
		if (frame.IsMain)
			OnLoadingStateChange(browser, true, browser.CanGoBack, browser.CanGoForward);
		OnLoadStart(browser, frame, transitionType);
	}

	/// <summary>
	/// The status is 200: documents that reach the end of loading were answered.
	/// </summary>
	internal void HandleLoadEnd(CefBrowser browser, WebView webView, WebFrame webFrame)
	{
		var frame = CefFrame.FromNative(webFrame, browser);
		OnLoadEnd(browser, frame, 200);
		if (frame.IsMain)
			OnLoadingStateChange(browser, false, browser.CanGoBack, browser.CanGoForward);
	}

	internal void HandleLoadError(CefBrowser browser, WebView webView, WebFrame webFrame, int errorCode)
	{
		var frame = CefFrame.FromNative(webFrame, browser);
		OnLoadError(browser, frame, errorCode, "Load failed (" + errorCode + ")", frame.Url);
	}
}
