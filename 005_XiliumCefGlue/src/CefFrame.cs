using System;
using System.Collections.Generic;
using Foundation;
using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// A frame of a browser, wrapping the WebKit frame. One wrapper per native frame and browser, kept
/// in the browser's frame table until the frame closes.
/// </summary>
public sealed class CefFrame : IDisposable
{
	private WebFrame webFrame;
	private CefBrowser browser;
	private CefV8Context v8Context;
	private string source;

	private CefFrame(WebFrame webFrame, CefBrowser browser)
	{
		this.webFrame = webFrame;
		this.browser = browser;
		Identifier = (long)(IntPtr)webFrame.Handle;
	}

	internal static CefFrame FromNative(WebFrame webFrame, CefBrowser browser)
	{
		if (webFrame == null)
			throw new ArgumentNullException(nameof(webFrame));
		return FromNativeOrNull(webFrame, browser);
	}

	/// <summary>
	/// Null for a null frame; otherwise the browser's wrapper for it, created on first use.
	/// </summary>
	internal static CefFrame FromNativeOrNull(WebFrame webFrame, CefBrowser browser)
	{
		if (webFrame == null)
			return null;
		if (browser == null)
			return new CefFrame(webFrame, null);

		long id = (long)(IntPtr)webFrame.Handle;
		lock (browser.frames)
		{
			if (!browser.frames.TryGetValue(id, out var frame) || frame.webFrame == null)
			{
				frame = new CefFrame(webFrame, browser);
				browser.frames[id] = frame;
			}
			return frame;
		}
	}

	internal WebFrame NativeFrame => webFrame;

	public bool IsValid => webFrame != null;

	public long Identifier { get; }

	public CefBrowser Browser => browser;

	public string Name => webFrame?.Name ?? string.Empty;

	/// <summary>The frame this frame is in; null for the main frame.</summary>
	public CefFrame Parent => webFrame?.ParentFrame == null ? null : FromNativeOrNull(webFrame.ParentFrame, browser);

	public bool IsMain => webFrame != null && browser?.webView?.MainFrame == webFrame;

	/// <summary>
	/// The address of the frame's committed document, or of the one being loaded.
	/// </summary>
	public string Url
	{
		get
		{
			// The address given to the last load wins: WebKit reports a document loaded from a
			// string under its own placeholder address.
			return loadingUrl ?? (string)webFrame?.DataSource?.Request?.Url?.AbsoluteString ?? string.Empty;
		}
	}

	private string loadingUrl;

	/// <summary>
	/// The text of the document last loaded into the frame through LoadString or a resource
	/// handler; empty for documents WebKit fetched itself.
	/// </summary>
	public string GetSource() => source ?? string.Empty;

	public CefV8Context V8Context => v8Context ??= new CefV8Context(this);

	/// <summary>
	/// Runs the script in the frame's window; the result is dropped. The url and line only name
	/// the script for error reports.
	/// </summary>
	public void ExecuteJavaScript(string code, string url, int line)
	{
		EvaluateScript(code);
	}

	/// <summary>
	/// Runs the script and returns its result as text (null for undefined or null).
	/// </summary>
	public string ExecuteJavaScriptEx(string code)
	{
		return EvaluateScript(code)?.ToString();
	}

	internal NSObject EvaluateScript(string code)
	{
		if (webFrame == null || string.IsNullOrEmpty(code))
			return null;
		return webFrame.WindowObject?.EvaluateWebScript(code);
	}

	/// <summary>
	/// Loads the address. Schemes with a registered handler are answered by that handler; other
	/// addresses go to WebKit.
	/// </summary>
	public void LoadUrl(string url)
	{
		if (webFrame == null || string.IsNullOrEmpty(url))
			return;

		var nsurl = NSUrl.FromString(url);
		if (nsurl == null)
			return;

		loadingUrl = url;
		var request = new NSUrlRequest(nsurl);
		var handler = browser?.client?.RequestHandler?.HandleGetResourceHandler(browser, this, request);
		if (handler != null)
			CefUrlProtocolLoader.Run(this, request, handler);
		else if (CefUrlProtocol.canInitWithRequest(request))
			CefUrlProtocolLoader.Run(this, request, null);
		else
			webFrame.LoadRequest(request);
	}

	/// <summary>
	/// Loads HTML text as the document at the given address.
	/// </summary>
	public void LoadString(string html, string url)
	{
		if (webFrame == null)
			return;
		source = html ?? string.Empty;
		loadingUrl = url;
		webFrame.LoadHtmlString(source, string.IsNullOrEmpty(url) ? null : NSUrl.FromString(url));
	}

	/// <summary>
	/// Loads non-HTML content (an image, a PDF) answered by a resource handler.
	/// </summary>
	internal void LoadData(byte[] data, string mimeType, string encoding, string url)
	{
		if (webFrame == null)
			return;
		source = null;
		loadingUrl = url;
		webFrame.LoadData(NSData.FromArray(data ?? new byte[0]), mimeType, encoding, string.IsNullOrEmpty(url) ? null : NSUrl.FromString(url));
	}

	public void Undo() => ExecuteJavaScript("document.execCommand('undo');", Url, 0);

	public void Redo() => ExecuteJavaScript("document.execCommand('redo');", Url, 0);

	public void Cut() => browser?.webView?.Cut();

	public void Copy() => browser?.webView?.Copy();

	public void Paste() => browser?.webView?.Paste();

	public void SelectAll() => browser?.webView?.SelectAll();

	internal void WebViewClearedWindowObject(object sender, WebFrameScriptFrameEventArgs e)
	{
		// A new window object means a new script context: the old one is released and the render
		// process handler is told about the new one.
		var handler = browser?.GetRenderProcessHandler();
		if (v8Context != null)
		{
			handler?.onContextReleased(browser, this, v8Context);
			v8Context.Dispose();
		}
		v8Context = new CefV8Context(this);
		handler?.onContextCreated(browser, this, v8Context);
	}

	internal void WebViewStartedProvisionalLoad(object sender, WebFrameEventArgs e)
	{
	}

	/// <summary>
	/// Releases the script context held for the frame.
	/// </summary>
	internal void Cleanup()
	{
		v8Context?.Dispose();
		v8Context = null;
	}

	public void Dispose()
	{
		Cleanup();
		webFrame = null;
	}
}
