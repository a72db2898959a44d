using Foundation;

namespace Xilium.CefGlue;

/// <summary>
/// Decides about navigations and resource loads; by default everything goes ahead.
/// </summary>
public abstract class CefRequestHandler
{
	/// <summary>
	/// Return true to cancel the navigation.
	/// </summary>
	protected virtual bool OnBeforeBrowse(CefBrowser browser, CefFrame frame, CefRequest request, bool userGesture, bool isRedirect) => false;

	protected virtual CefReturnValue OnBeforeResourceLoad(CefBrowser browser, CefFrame frame, CefRequest request, CefRequestCallback callback) => CefReturnValue.Continue;

	/// <summary>
	/// Return a handler to answer the request from managed code; null lets it load normally.
	/// </summary>
	protected virtual CefResourceHandler GetResourceHandler(CefBrowser browser, CefFrame frame, CefRequest request) => null;

	protected virtual void OnResourceRedirect(CefBrowser browser, CefFrame frame, CefRequest request, ref string newUrl) { }

	/// <summary>
	/// Return true when the request was changed and must be sent again.
	/// </summary>
	protected virtual bool OnResourceResponse(CefBrowser browser, CefFrame frame, CefRequest request, CefResponse response) => false;

	protected virtual void OnResourceLoadComplete(CefBrowser browser, CefFrame frame, CefRequest request, CefResponse response, CefUrlRequestStatus status, long receivedContentLength) { }

	internal bool HandleBeforeBrowse(CefBrowser browser, CefFrame frame, CefRequest request, bool userGesture, bool isRedirect) => OnBeforeBrowse(browser, frame, request, userGesture, isRedirect);

	internal CefReturnValue HandleBeforeResourceLoad(CefBrowser browser, CefFrame frame, CefRequest request, CefRequestCallback callback) => OnBeforeResourceLoad(browser, frame, request, callback);

	internal CefResourceHandler HandleGetResourceHandler(CefBrowser browser, CefFrame frame, NSUrlRequest request)
	{
		using (var cefRequest = CefRequest.FromNative(request, frame))
			return cefRequest == null ? null : GetResourceHandler(browser, frame, cefRequest);
	}

	internal void HandleResourceRedirect(CefBrowser browser, CefFrame frame, CefRequest request, ref string newUrl) => OnResourceRedirect(browser, frame, request, ref newUrl);

	internal bool HandleResourceResponse(CefBrowser browser, CefFrame frame, CefRequest request, CefResponse response) => OnResourceResponse(browser, frame, request, response);

	internal void HandleResourceLoadComplete(CefBrowser browser, CefFrame frame, CefRequest request, CefResponse response, CefUrlRequestStatus status, long receivedContentLength) => OnResourceLoadComplete(browser, frame, request, response, status, receivedContentLength);
}
