/*
 * Extends the base client for a CefWebBrowserEx control. The constructor builds one request
 * handler, one context menu handler and one spell check handler around the same control, and the
 * Get overrides return those same instances on every call. Each handler callback, and every
 * process message, goes straight to a method on the control, which makes the decision or raises
 * the event. The handlers keep no state beyond the control reference.
 */
using MailClient.Common.UI.Controls.CefWebBrowserEx;

namespace Xilium.CefGlue;

/// <summary>
/// The client of CefWebBrowserEx: adds navigation and resource decisions, the context menu and
/// page messages to the base client, each passed on to the control.
/// </summary>
public class CefWebClientEx : CefWebClient
{
	private readonly CefWebBrowserEx core;
	private readonly RequestHandlerEx requestHandler;
	private readonly ContextMenuHandlerEx contextMenuHandler;
	private readonly SpellCheckHandlerEx spellCheckHandler;

	public CefWebClientEx(CefWebBrowserEx core)
		: base(core)
	{
		this.core = core;
		requestHandler = new RequestHandlerEx(core);
		contextMenuHandler = new ContextMenuHandlerEx(core);
		spellCheckHandler = new SpellCheckHandlerEx(core);
	}

	protected override CefRequestHandler GetRequestHandler() => requestHandler;

	protected override CefContextMenuHandler GetContextMenuHandler() => contextMenuHandler;

	protected override CefSpellCheckHandler GetSpellCheckHandler() => spellCheckHandler;

	/// <summary>
	/// The message is paired with the browser's focused frame; a null browser gives a null frame
	/// instead of an exception.
	/// </summary>
	protected override bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message) =>
		core.OnProcessMessage(browser, message, browser?.GetFocusedFrame());

	private sealed class RequestHandlerEx : CefRequestHandler
	{
		private readonly CefWebBrowserEx core;

		public RequestHandlerEx(CefWebBrowserEx core)
		{
			this.core = core;
		}

		protected override bool OnBeforeBrowse(CefBrowser browser, CefFrame frame, CefRequest request, bool userGesture, bool isRedirect) =>
			core.RaiseBeforeBrowse(frame, request, userGesture, isRedirect);

		/// <summary>
		/// A true answer from the control cancels the request and false lets it load, so the
		/// decision is made synchronously.
		/// </summary>
		protected override CefReturnValue OnBeforeResourceLoad(CefBrowser browser, CefFrame frame, CefRequest request, CefRequestCallback callback) =>
			core.RaiseBeforeResourceLoad(frame, request) ? CefReturnValue.Cancel : CefReturnValue.Continue;

		protected override CefResourceHandler GetResourceHandler(CefBrowser browser, CefFrame frame, CefRequest request) =>
			core.RaiseResourceHandler(frame, request);
	}

	/// <summary>
	/// The control shows its own menu, so the built-in entries are dropped.
	/// </summary>
	private sealed class ContextMenuHandlerEx : CefContextMenuHandler
	{
		private readonly CefWebBrowserEx core;

		public ContextMenuHandlerEx(CefWebBrowserEx core)
		{
			this.core = core;
		}

		protected override void OnBeforeContextMenu(CefBrowser browser, CefFrame frame, CefContextMenuParams state, CefMenuModel model)
		{
			// Clearing comes before the event, so the control sees an empty model and the built-in
			// entries never appear.
			model.Clear();
			core.RaiseBeforeContextMenuOpen(state);
		}
	}

	private sealed class SpellCheckHandlerEx : CefSpellCheckHandler
	{
		private readonly CefWebBrowserEx core;

		public SpellCheckHandlerEx(CefWebBrowserEx core)
		{
			this.core = core;
		}

		protected override bool IsMisspelled(CefBrowser browser, string word) => core.RaiseSpellCheckNeeded(word);
	}
}
