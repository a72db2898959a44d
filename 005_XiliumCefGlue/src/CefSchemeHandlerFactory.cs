namespace Xilium.CefGlue;

/// <summary>
/// Makes a resource handler for each request of a registered scheme.
/// </summary>
public abstract class CefSchemeHandlerFactory
{
	/// <summary>
	/// Return null to decline the request.
	/// </summary>
	protected abstract CefResourceHandler Create(CefBrowser browser, CefFrame frame, string schemeName, CefRequest request);

	internal CefResourceHandler create(CefBrowser browser, CefFrame frame, string schemeName, CefRequest request) => Create(browser, frame, schemeName, request);
}
