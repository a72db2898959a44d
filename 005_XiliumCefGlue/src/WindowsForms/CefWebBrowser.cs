/*
 * Hosts a browser inside a Windows Forms control. Once the handle exists, it asks CefBrowserHost
 * for a browser sized to the control. The Browser property is filled only when the client reports
 * the browser back through RaiseBrowserAfterCreated. Size and focus changes go on to the browser
 * host, and Dispose force-closes it. All Raise methods except the console one pass through
 * InvokeIfRequired before the matching event fires.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xilium.CefGlue.WindowsForms;

/// <summary>
/// Windows Forms control hosting a browser. The browser is created with the control's handle and
/// closed with the control; its notifications are raised here as events on the UI thread.
/// </summary>
public class CefWebBrowser : Control
{
	private string startUrl = "about:blank";

	public CefWebBrowser()
	{
		SetStyle(ControlStyles.ContainerControl | ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		BrowserSettings = new CefBrowserSettings();
	}

	public event EventHandler BrowserCreated;
	public event EventHandler<LoadStartEventArgs> LoadStarted;
	public event EventHandler<LoadEndEventArgs> LoadEnd;
	public event EventHandler<LoadErrorEventArgs> LoadError;
	public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
	public event EventHandler TitleChanged;
	public event EventHandler AddressChanged;

	/// <summary>
	/// Loaded when the browser is created; changing it later loads the new address.
	/// </summary>
	[DefaultValue("about:blank")]
	public string StartUrl
	{
		get => startUrl;
		set
		{
			startUrl = value;
			// Before the browser exists only the field changes, and creation in OnHandleCreated
			// loads it; a null or empty value is stored but not loaded.
			if (Browser != null && !string.IsNullOrEmpty(value))
				Browser.GetMainFrame().LoadUrl(value);
		}
	}

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CefBrowserSettings BrowserSettings { get; }

	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public CefBrowser Browser { get; private set; }

	/// <summary>
	/// The colour the page area shows before a document paints over it.
	/// </summary>
	public new Color DefaultBackColor { get; set; } = Color.White;

	/// <summary>
	/// Whether the page shows its own scroll bars.
	/// </summary>
	public virtual bool Scrollable => true;

	public string Title { get; private set; }

	public string Address { get; private set; }

	protected virtual CefWebClient CreateWebClient() => new CefWebClient(this);

	protected override void OnHandleCreated(EventArgs e)
	{
		base.OnHandleCreated(e);

		// Skipped at design time; Browser stays null until OnBrowserAfterCreated sets it, so this
		// check only blocks a second browser after the first has been reported.
		if (Browser == null && !DesignMode)
		{
			var windowInfo = CefWindowInfo.Create();
			windowInfo.SetAsChild(Handle, new CefRectangle(0, 0, Width, Height));
			CefBrowserHost.CreateBrowser(windowInfo, CreateWebClient(), BrowserSettings, StartUrl);
		}
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		// The host from GetHost is disposed after the call; with no browser the host is null, and
		// both the using and the call do nothing.
		using (var host = Browser?.GetHost())
			host?.WasResized();
	}

	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		using (var host = Browser?.GetHost())
			host?.SetFocus(true);
	}

	/// <summary>
	/// The page covers the control; only the background colour shows until it does.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		using (var brush = new SolidBrush(DefaultBackColor))
			e.Graphics.FillRectangle(brush, ClientRectangle);
	}

	/// <summary>
	/// Runs the action on the UI thread, at once when already there.
	/// </summary>
	internal void InvokeIfRequired(Action action)
	{
		// A disposed control drops the action. From another thread the action is posted with
		// BeginInvoke without waiting, and it is dropped when no handle exists to post to. On the
		// UI thread it runs before this method returns.
		if (IsDisposed)
			return;
		if (InvokeRequired)
		{
			if (IsHandleCreated)
				BeginInvoke(action);
		}
		else
		{
			action();
		}
	}

	internal void RaiseBrowserAfterCreated(CefBrowser browser) => InvokeIfRequired(() => OnBrowserAfterCreated(browser));

	protected virtual void OnBrowserAfterCreated(CefBrowser browser)
	{
		Browser = browser;
		BrowserCreated?.Invoke(this, EventArgs.Empty);
	}

	protected internal virtual void OnBrowserBeforeClose(CefBrowser browser)
	{
		// Only the current browser is cleared, so a close notice for some other browser leaves
		// Browser intact.
		if (Browser == browser)
			Browser = null;
	}

	protected virtual void OnLoadStart(LoadStartEventArgs e) => LoadStarted?.Invoke(this, e);

	protected virtual void OnLoadEnd(LoadEndEventArgs e) => LoadEnd?.Invoke(this, e);

	protected virtual void OnLoadError(LoadErrorEventArgs e) => LoadError?.Invoke(this, e);

	protected virtual void OnConsoleMessage(ConsoleMessageEventArgs e) => ConsoleMessage?.Invoke(this, e);

	protected virtual void OnTitleChanged(string title)
	{
		Title = title;
		TitleChanged?.Invoke(this, EventArgs.Empty);
	}

	protected virtual void OnAddressChanged(CefFrame frame, string address)
	{
		// A null frame counts as the main frame; subframe address changes update nothing.
		if (frame == null || frame.IsMain)
		{
			Address = address;
			AddressChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	internal void RaiseLoadStart(CefFrame frame) => InvokeIfRequired(() => OnLoadStart(new LoadStartEventArgs(frame)));

	internal void RaiseLoadEnd(CefFrame frame, int httpStatusCode) => InvokeIfRequired(() => OnLoadEnd(new LoadEndEventArgs(frame, httpStatusCode)));

	internal void RaiseLoadError(CefFrame frame, int errorCode, string errorText, string failedUrl) => InvokeIfRequired(() => OnLoadError(new LoadErrorEventArgs(frame, errorCode, errorText, failedUrl)));

	/// <summary>
	/// Runs on the caller's thread, not through InvokeIfRequired, because Handled must be read back
	/// after the control's event and the MailClient handler have both seen it.
	/// </summary>
	internal bool RaiseConsoleMessage(CefLogSeverity level, string message, string source, int line)
	{
		var e = new ConsoleMessageEventArgs(level, message, source, line);
		OnConsoleMessage(e);
		MailClient.CefConsoleMessages.OnConsoleMessage(this, e);
		return e.Handled;
	}

	internal void RaiseTitleChanged(string title) => InvokeIfRequired(() => OnTitleChanged(title));

	internal void RaiseAddressChanged(CefFrame frame, string address) => InvokeIfRequired(() => OnAddressChanged(frame, address));

	protected override void Dispose(bool disposing)
	{
		// Browser is cleared before the close, so OnBrowserBeforeClose finds nothing to clear and
		// calls through Browser see null from here on; true forces the close.
		if (disposing && Browser != null)
		{
			var browser = Browser;
			Browser = null;
			using (var host = browser.GetHost())
				host.CloseBrowser(true);
		}
		base.Dispose(disposing);
	}
}
