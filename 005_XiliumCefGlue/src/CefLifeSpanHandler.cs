using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// Creation, popups and closing of browsers.
/// </summary>
public abstract class CefLifeSpanHandler
{
	protected virtual void OnAfterCreated(CefBrowser browser) { }

	/// <summary>
	/// Return true to stop the popup from opening.
	/// </summary>
	protected virtual bool OnBeforePopup(CefBrowser browser, CefFrame frame, string targetUrl, string targetFrameName) => false;

	protected virtual void OnBeforeClose(CefBrowser browser) { }

	internal void HandleAfterCreated(CefBrowser browser) => OnAfterCreated(browser);

	internal bool HandleBeforePopup(CefBrowser browser, WebNewWindowPolicyEventArgs e)
	{
		var frame = browser.GetMainFrame();
		var url = (string)e.Request?.Url?.AbsoluteString ?? string.Empty;
		return OnBeforePopup(browser, frame, url, e.NewFrameName);
	}

	internal void HandleBeforeClose(CefBrowser browser) => OnBeforeClose(browser);
}
