namespace Xilium.CefGlue;

/// <summary>
/// Page-side hooks: script contexts, navigations and messages sent to the page side. On this port
/// the page side runs in the same process; each browser gets its own instance.
/// </summary>
public abstract class CefRenderProcessHandler : IDisposable
{
	protected virtual void OnContextCreated(CefBrowser browser, CefFrame frame, CefV8Context context) { }

	protected virtual void OnContextReleased(CefBrowser browser, CefFrame frame, CefV8Context context) { }

	/// <summary>
	/// Return true to cancel the navigation.
	/// </summary>
	protected virtual bool OnBeforeNavigation(CefBrowser browser, CefFrame frame, CefRequest request, CefNavigationType navigationType, bool isRedirect) => false;

	/// <summary>
	/// Return true once the message is handled.
	/// </summary>
	protected virtual bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message) => false;

	internal void onContextCreated(CefBrowser browser, CefFrame frame, CefV8Context context) => OnContextCreated(browser, frame, context);

	internal void onContextReleased(CefBrowser browser, CefFrame frame, CefV8Context context) => OnContextReleased(browser, frame, context);

	internal bool onBeforeNavigation(CefBrowser browser, CefFrame frame, CefRequest request, CefNavigationType navigationType, bool isRedirect) => OnBeforeNavigation(browser, frame, request, navigationType, isRedirect);

	internal bool onProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message) => OnProcessMessageReceived(browser, sourceProcess, message);

	protected virtual void Dispose(bool disposing) { }

	public void Dispose()
	{
		Dispose(true);
	}
}
