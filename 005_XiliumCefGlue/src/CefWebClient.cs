/*
 * Forwards a CefWebBrowser control's browser notifications to that control. The constructor builds
 * three private handlers once, all sharing the same control. They pass life span, display and load
 * callbacks on to the control's methods, and each Get*Handler override returns the same instance
 * every time. Any handler not overridden here comes from CefClient.
 */
using Xilium.CefGlue.WindowsForms;

namespace Xilium.CefGlue;

/// <summary>
/// The client of a CefWebBrowser control: its handlers pass the browser's notifications on to the
/// control, which raises them as events.
/// </summary>
public class CefWebClient : CefClient
{
	private readonly CefWebBrowser core;
	private readonly WebLifeSpanHandler lifeSpanHandler;
	private readonly WebDisplayHandler displayHandler;
	private readonly WebLoadHandler loadHandler;

	public CefWebClient(CefWebBrowser core)
	{
		this.core = core;
		lifeSpanHandler = new WebLifeSpanHandler(core);
		displayHandler = new WebDisplayHandler(core);
		loadHandler = new WebLoadHandler(core);
	}

	/// <summary>
	/// Lets subclasses reach the control when they add handlers.
	/// </summary>
	protected CefWebBrowser Core => core;

	/// <summary>
	/// The spell check handler, for the browser host's recheck.
	/// </summary>
	internal CefSpellCheckHandler SpellCheckHandler => GetSpellCheckHandler();

	protected override CefLifeSpanHandler GetLifeSpanHandler() => lifeSpanHandler;

	protected override CefDisplayHandler GetDisplayHandler() => displayHandler;

	protected override CefLoadHandler GetLoadHandler() => loadHandler;

	private sealed class WebLifeSpanHandler : CefLifeSpanHandler
	{
		private readonly CefWebBrowser core;

		public WebLifeSpanHandler(CefWebBrowser core)
		{
			this.core = core;
		}

		/// <summary>
		/// Only the browser reaches the control here; the address, title and load callbacks drop
		/// it.
		/// </summary>
		protected override void OnAfterCreated(CefBrowser browser) => core.RaiseBrowserAfterCreated(browser);

		/// <summary>
		/// Goes to the control's own close handling rather than to one of its Raise methods.
		/// </summary>
		protected override void OnBeforeClose(CefBrowser browser) => core.OnBrowserBeforeClose(browser);
	}

	private sealed class WebDisplayHandler : CefDisplayHandler
	{
		private readonly CefWebBrowser core;

		public WebDisplayHandler(CefWebBrowser core)
		{
			this.core = core;
		}

		protected override void OnTitleChange(CefBrowser browser, string title) => core.RaiseTitleChanged(title);

		protected override void OnAddressChange(CefBrowser browser, CefFrame frame, string url) => core.RaiseAddressChanged(frame, url);

		/// <summary>
		/// The control's answer becomes the handler's result.
		/// </summary>
		protected override bool OnConsoleMessage(CefBrowser browser, CefLogSeverity level, string message, string source, int line) => core.RaiseConsoleMessage(level, message, source, line);
	}

	private sealed class WebLoadHandler : CefLoadHandler
	{
		private readonly CefWebBrowser core;

		public WebLoadHandler(CefWebBrowser core)
		{
			this.core = core;
		}

		/// <summary>
		/// The transition type is dropped; only the frame is forwarded.
		/// </summary>
		protected override void OnLoadStart(CefBrowser browser, CefFrame frame, CefTransitionType transitionType) => core.RaiseLoadStart(frame);

		protected override void OnLoadEnd(CefBrowser browser, CefFrame frame, int httpStatusCode) => core.RaiseLoadEnd(frame, httpStatusCode);

		protected override void OnLoadError(CefBrowser browser, CefFrame frame, int errorCode, string errorText, string failedUrl) => core.RaiseLoadError(frame, errorCode, errorText, failedUrl);
	}
}
