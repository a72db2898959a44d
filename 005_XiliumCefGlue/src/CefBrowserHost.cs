using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AppKit;
using CoreGraphics;

namespace Xilium.CefGlue;

/// <summary>
/// Browser-side controls of one browser. GetHost hands out a new host object each time, and
/// disposing it leaves the browser open; CloseBrowser closes it.
/// </summary>
public sealed class CefBrowserHost : IDisposable
{
	/// <summary>
	/// The browsers created and not yet closed.
	/// </summary>
	internal static readonly List<CefBrowser> browsers = new List<CefBrowser>();

	private CefBrowser browser;

	internal CefBrowserHost(CefBrowser browser)
	{
		this.browser = browser;
	}

	/// <summary>
	/// Creates a browser whose view is placed in the parent given by the window info, and loads the
	/// start address (the runtime's blank address when none is given).
	/// </summary>
	public static CefBrowser CreateBrowser(CefWindowInfo windowInfo, CefClient client, CefBrowserSettings settings, string url)
	{
		if (client == null)
			throw new ArgumentNullException(nameof(client));

		var browser = new CefBrowser(null, client, windowInfo, settings ?? new CefBrowserSettings(), null);
		browser.host = new CefBrowserHost(browser);
		lock (browsers)
			browsers.Add(browser);

		windowInfo?.Attach(browser.webView);
		client.LifeSpanHandler?.HandleAfterCreated(browser);

		var start = string.IsNullOrEmpty(url) ? CefRuntime.Settings?.BlankUrl : url;
		if (!string.IsNullOrEmpty(start))
			browser.GetMainFrame().LoadUrl(start);

		return browser;
	}

	public CefBrowser GetBrowser() => browser;

	/// <summary>
	/// The client's life span handler is told first; the browser is then disposed and forgotten.
	/// </summary>
	public void CloseBrowser(bool forceClose = false)
	{
		var b = browser;
		if (b == null)
			return;

		lock (browsers)
		{
			if (!browsers.Remove(b))
				return;
		}
		b.client?.LifeSpanHandler?.HandleBeforeClose(b);
		b.Dispose();
	}

	/// <summary>
	/// The native view of the browser, the one placed in the parent window.
	/// </summary>
	public IntPtr GetWindowHandle() => browser?.webView == null ? IntPtr.Zero : (IntPtr)browser.webView.Handle;

	public void SetFocus(bool focus)
	{
		var view = browser?.webView;
		if (focus && view?.Window != null)
			view.Window.MakeFirstResponder(view);
	}

	/// <summary>
	/// Makes the view fill its parent again after the parent was resized.
	/// </summary>
	public void WasResized()
	{
		var view = browser?.webView;
		if (view?.Superview != null)
			view.Frame = view.Superview.Bounds;
	}

	/// <summary>
	/// Zoom as CEF counts it: 0 is 100 %, each step is a factor of 1.2.
	/// </summary>
	public double GetZoomLevel()
	{
		var view = browser?.webView;
		return view == null || view.TextSizeMultiplier <= 0 ? 0 : Math.Log(view.TextSizeMultiplier) / Math.Log(1.2);
	}

	public void SetZoomLevel(double level)
	{
		var view = browser?.webView;
		if (view != null)
			view.TextSizeMultiplier = (float)Math.Pow(1.2, level);
	}

	/// <summary>
	/// Searches the main frame's text with the page's own find; a new search starts from the top.
	/// </summary>
	public void Find(int identifier, string searchText, bool forward, bool matchCase, bool findNext)
	{
		var frame = browser?.GetMainFrame();
		if (frame == null || string.IsNullOrEmpty(searchText))
			return;

		var text = searchText.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
		var script = (findNext ? "" : "window.getSelection().removeAllRanges();")
			+ $"window.find('{text}', {(matchCase ? "true" : "false")}, {(forward ? "false" : "true")}, true, false, false, false);";
		frame.ExecuteJavaScript(script, frame.Url, 0);
	}

	public void StopFinding(bool clearSelection)
	{
		if (!clearSelection)
			return;
		var frame = browser?.GetMainFrame();
		frame?.ExecuteJavaScript("window.getSelection().removeAllRanges();", frame.Url, 0);
	}

	/// <summary>
	/// Marks the address as visited in every browser's pages.
	/// </summary>
	public void AddVisitedUrl(string url)
	{
		if (!string.IsNullOrEmpty(url))
			CefVisitedLinks.Instance.AddLink(url);
	}

	/// <summary>
	/// Sends the wheel to the view as if the user scrolled over it at the event's position.
	/// </summary>
	public void SendMouseWheelEvent(CefMouseEvent mouseEvent, int deltaX, int deltaY)
	{
		var view = browser?.webView;
		if (view == null)
			return;
		view.ScrollWheel(new ScrollWheelEvent(view, deltaX, deltaY));
	}

	/// <summary>
	/// Runs the spell checker over the whole text of the main frame again: while continuous spell
	/// checking is on, each distinct word goes to the client's spell check handler, off the UI thread.
	/// </summary>
	public void Recheck()
	{
		var b = browser;
		var view = b?.webView;
		var handler = (b?.client as CefWebClient)?.SpellCheckHandler;
		if (view == null || handler == null || !view.ContinuousSpellCheckingEnabled)
			return;

		var html = b.GetMainFrame().GetSource();
		ThreadPool.QueueUserWorkItem(_ =>
		{
			var text = Regex.Replace(Regex.Replace(html, @"<(script|style|title)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase), "<[^>]*>", " ");
			var words = Regex.Matches(WebUtility.HtmlDecode(text), @"\p{L}[\p{L}'’]*").Cast<Match>().Select(m => m.Value).Distinct();
			// Nothing is drawn, so the answers mark nothing; the handler keeps what it learns.
			foreach (var word in words)
				handler.isMisspelled(b, word);
		});
	}

	public void MarkNextMisspelling() => browser?.webView?.CheckSpelling(null);

	public void MarkAllMisspellings() => Recheck();

	/// <summary>
	/// Nothing is rendered on this port, so there are no pages to print; the callback is told the
	/// print did not happen.
	/// </summary>
	public void Print(CefPrintCallback callback)
	{
		callback?.Finish(false);
	}

	public void PrintWithSettings(string printerName, CefRange[] pageRanges, int copies, bool collate, CefPrintCallback callback)
	{
		callback?.Finish(false);
	}

	public void PrintToPdf(string path, CefPdfPrintSettings settings, CefPdfPrintCallback callback)
	{
		callback?.Finish(path, false);
	}

	/// <summary>
	/// The host object is only a handle on the browser; disposing it leaves the browser open.
	/// </summary>
	public void Dispose()
	{
		browser = null;
	}
}
