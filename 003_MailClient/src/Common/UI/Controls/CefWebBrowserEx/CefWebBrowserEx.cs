using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// The application's browser control. Scripts run in the page's frames; their results and the
/// page's function callbacks come back as process messages, handed to the delegates registered by
/// message name. No page is drawn: the control keeps the document text it was given.
/// </summary>
public class CefWebBrowserEx : CefWebBrowser, MailClient.UI.Mail.IWebBrowserEx
{
	public delegate void MessageDelegate(CefProcessMessage message);
	public delegate void FrameMessageDelegate(CefProcessMessage message, CefFrame frame);

	public enum DocumentChangeType
	{
		Begin, BeforeAnyDocumentChange, DomInitialization, LoadStart, Created, New, NewDocument, Loaded, DocumentLoaded, Ready,
		Navigated, Reloaded, BodyChanged, NewInnerHtmlSet, AddedEmbeddedHtml, ChangeStyle, NormalizeHtml, NodeSelected,
		LinksAssignNeeded, FrameDetached, Closed
	}

	public enum HtmlCleanType { Full, OnlyStyles, NormalizeSpansOnlyAndStyles, AddUrlParams, ConversionFromRtf, SafeXMPP, SignatureDescriptionFlavor, EXCLUDE, EXCLUDE_DESCRIPTION_AND_SIGNATURE }

	public enum TextFormat { Html, Text, Rtf }

	public class DocumentChangeEventArgs : EventArgs
	{
		public DocumentChangeEventArgs(DocumentChangeType changeType, CefFrame frame)
		{
			ChangeType = changeType;
			Frame = frame;
		}

		public DocumentChangeType ChangeType { get; }

		public CefFrame Frame { get; }
	}

	public const string FunctionCallbackMessage = nameof(CefNamesMsgOut.FunctionCallback);

	private readonly Dictionary<string, FrameMessageDelegate> messageDelegates = new Dictionary<string, FrameMessageDelegate>();
	private readonly HashSet<string> registeredCallbacks = new HashSet<string>();
	private int zoom = 100;
	private string documentHtml = string.Empty;

	public event EventHandler<BrowseEventArgs> BeforeBrowse;
	public event EventHandler<ResourceLoadEventArgs> BeforeResourceLoad;
	public event EventHandler<ResourceHandlerEventArgs> ResourceHandler;
	public event EventHandler<BeforeContextMenuOpenEventArgs> BeforeContextMenuOpen;
	public event EventHandler<DocumentChangeEventArgs> DocumentChange;
	public event EventHandler<CopyNeededEventArgs> CopyNeeded;
	public event EventHandler<SpellCheckNeededEventArgs> SpellCheckNeeded;
	public event EventHandler<ZoomChangingEventArgs> ZoomChanging;
	public event EventHandler ZoomChanged;
	public event EventHandler<KeyEventArgs> ProcessCommandKeys;

	public List<string> CustomCleanupIds { get; } = new List<string>();
	public List<string> CustomCleanupCssIds { get; } = new List<string>();
	public List<string> CustomNonCleanupCssIds { get; } = new List<string>();
	public List<string> CustomCleanupClassNames { get; } = new List<string>();

	public bool ChangeColorsWhenDark { get; set; }
	public bool IgnoreConsoleMessages { get; set; }
	public bool IgnoreJSExceptions { get; set; }
	public bool UseScrollbarAnimation { get; set; }
	public bool UseStyledScrollbars { get; set; } = true;
	public bool UseNarrowScrollbars { get; set; }
	public string SpellCheckLanguage { get; set; }
	public bool IsDragging { get; protected set; }
	public int DefaultZoom { get; set; } = 100;
	public int MinZoom { get; set; } = 25;
	public int MaxZoom { get; set; } = 500;
	/// <summary>The keys that reset the zoom.</summary>
	public Keys[] ZoomOriginalKeys { get; set; } = { Keys.Control | Keys.D0 };

	public CefWebBrowserEx WebBrowser => this;

	/// <summary>
	/// The native view handle of the browser.
	/// </summary>
	public IntPtr NativeBrowserWindowHandle
	{
		get
		{
			using (var host = Browser?.GetHost())
				return host?.GetWindowHandle() ?? IntPtr.Zero;
		}
	}

	private bool editable;

	public bool Editable
	{
		get => editable;
		set
		{
			editable = value;
			ExecuteJavaScript("if (document.body) document.body.contentEditable = " + (value ? "'true'" : "'false'") + ";");
		}
	}

	private bool continuousSpellChecking;

	/// <summary>
	/// While on, the words of the document are checked through SpellCheckNeeded when the browser
	/// host rechecks.
	/// </summary>
	public bool ContinuousSpellCheckingEnabled
	{
		get => continuousSpellChecking;
		set
		{
			continuousSpellChecking = value;
			if (Browser?.webView != null)
				Browser.webView.ContinuousSpellCheckingEnabled = value;
		}
	}

	/// <summary>
	/// Asks the handlers whether the word is misspelled; called off the UI thread.
	/// </summary>
	internal bool RaiseSpellCheckNeeded(string word)
	{
		var e = new SpellCheckNeededEventArgs(word);
		SpellCheckNeeded?.Invoke(this, e);
		return e.IsMisspelled;
	}

	/// <summary>
	/// Zoom in percent, kept between MinZoom and MaxZoom. ZoomChanging may refuse a change.
	/// </summary>
	public int Zoom
	{
		get => zoom;
		set
		{
			int newValue = Math.Max(MinZoom, Math.Min(MaxZoom, value));
			if (newValue == zoom)
				return;
			var e = new ZoomChangingEventArgs(zoom, newValue);
			ZoomChanging?.Invoke(this, e);
			if (e.Handled)
				return;
			zoom = newValue;
			using (var host = Browser?.GetHost())
				host?.SetZoomLevel(Math.Log(zoom / 100.0) / Math.Log(1.2));
			ZoomChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>Zooms in a step; whether the zoom changed.</summary>
	public bool ZoomIn() => SetZoom((int)Math.Round(zoom * 1.1));

	/// <summary>Zooms out a step; whether the zoom changed.</summary>
	public bool ZoomOut() => SetZoom((int)Math.Round(zoom / 1.1));

	/// <summary>Goes back to the default zoom; whether the zoom changed.</summary>
	public bool ZoomOriginal() => SetZoom(DefaultZoom);

	private bool SetZoom(int value)
	{
		int old = zoom;
		Zoom = value;
		return zoom != old;
	}

	protected override CefWebClient CreateWebClient() => new CefWebClientEx(this);

	protected override void OnBrowserAfterCreated(CefBrowser browser)
	{
		base.OnBrowserAfterCreated(browser);
		browser.webView.ContinuousSpellCheckingEnabled = continuousSpellChecking;
		if (zoom != 100)
		{
			using (var host = browser.GetHost())
				host.SetZoomLevel(Math.Log(zoom / 100.0) / Math.Log(1.2));
		}
	}

	protected override void OnLoadStart(Xilium.CefGlue.WindowsForms.LoadStartEventArgs e)
	{
		base.OnLoadStart(e);
		OnDocumentChange(new DocumentChangeEventArgs(DocumentChangeType.BeforeAnyDocumentChange, e.Frame));
	}

	protected override void OnLoadEnd(Xilium.CefGlue.WindowsForms.LoadEndEventArgs e)
	{
		// The page's function callbacks are defined again for the new document.
		foreach (var name in registeredCallbacks.ToArray())
			DefineFunctionCallback(name, e.Frame);
		base.OnLoadEnd(e);
		OnDocumentChange(new DocumentChangeEventArgs(DocumentChangeType.DocumentLoaded, e.Frame));
	}

	protected virtual void OnDocumentChange(DocumentChangeEventArgs e) => DocumentChange?.Invoke(this, e);

	protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
	{
		if (Array.IndexOf(ZoomOriginalKeys, keyData) >= 0)
		{
			ZoomOriginal();
			return true;
		}
		var e = new KeyEventArgs(keyData);
		ProcessCommandKeys?.Invoke(this, e);
		return e.Handled || base.ProcessCmdKey(ref msg, keyData);
	}

	#region Navigation and documents

	/// <summary>
	/// Loads an address into the main frame.
	/// </summary>
	public void Load(string url)
	{
		StartUrl = url;
	}

	/// <summary>
	/// Loads HTML text as the main document, at the base address given.
	/// </summary>
	public void Load(string html, string baseUrl)
	{
		documentHtml = html ?? string.Empty;
		Browser?.GetMainFrame().LoadString(documentHtml, baseUrl);
	}

	public void SetDocumentHtml(string html)
	{
		Load(html, CefRuntimeBaseUrl);
		OnDocumentChange(new DocumentChangeEventArgs(DocumentChangeType.NewDocument, Browser?.GetMainFrame()));
	}

	private static string CefRuntimeBaseUrl => "msg://dummy/";

	internal bool RaiseBeforeBrowse(CefFrame frame, CefRequest request, bool userGesture, bool isRedirect)
	{
		var e = new BrowseEventArgs(frame, request, userGesture, isRedirect);
		BeforeBrowse?.Invoke(this, e);
		return e.Cancel;
	}

	internal bool RaiseBeforeResourceLoad(CefFrame frame, CefRequest request)
	{
		var e = new ResourceLoadEventArgs(frame, request);
		BeforeResourceLoad?.Invoke(this, e);
		return e.Cancel || e.Action == CefReturnValue.Cancel;
	}

	internal CefResourceHandler RaiseResourceHandler(CefFrame frame, CefRequest request)
	{
		var e = new ResourceHandlerEventArgs(frame, request);
		ResourceHandler?.Invoke(this, e);
		return e.Handler;
	}

	internal void RaiseBeforeContextMenuOpen(CefContextMenuParams parameters)
	{
		InvokeIfRequired(() =>
		{
			var point = PointToClient(Cursor.Position);
			var e = new BeforeContextMenuOpenEventArgs(parameters, point);
			BeforeContextMenuOpen?.Invoke(this, e);
		});
	}

	/// <summary>
	/// Shows the context menu for the element under the mouse, as a right click would.
	/// </summary>
	public void ShowContextMenu()
	{
		var frame = Browser?.GetMainFrame();
		RaiseBeforeContextMenuOpen(new CefContextMenuParams(null, frame, null));
	}

	#endregion

	#region Scripts and messages

	private CefFrame MainFrame => Browser?.GetMainFrame();

	public void ExecuteJavaScript(string code) => ExecuteJavaScript(code, MainFrame);

	public void ExecuteJavaScript(string code, CefFrame frame) => frame?.ExecuteJavaScript(code, frame.Url, 0);

	public void ExecuteJavaScript(string code, string scriptName) => ExecuteJavaScript(code, scriptName, MainFrame);

	public void ExecuteJavaScript(string code, string scriptName, CefFrame frame) => frame?.ExecuteJavaScript(code, scriptName, 0);

	public void EvaluateJavaScript(string script, MessageDelegate callback) => EvaluateJavaScript(new[] { script }, MainFrame, callback);

	public void EvaluateJavaScript(string[] scripts, MessageDelegate callback) => EvaluateJavaScript(scripts, MainFrame, callback);

	public void EvaluateJavaScript(string script, CefFrame frame, MessageDelegate callback) => EvaluateJavaScript(new[] { script }, frame, callback);

	/// <summary>
	/// Runs the script in the frame; the callback gets its value (a bool, int, double or string;
	/// null for other values).
	/// </summary>
	public void EvaluateJavaScript(string script, CefFrame frame, Action<object?> callback)
	{
		EvaluateJavaScript(new[] { script }, frame, message =>
		{
			using CefListValue arguments = message.Arguments;
			callback(arguments.GetValueType(0) switch
			{
				CefValueType.Bool => arguments.GetBool(0),
				CefValueType.Int => arguments.GetInt(0),
				CefValueType.Double => arguments.GetDouble(0),
				CefValueType.String => arguments.GetString(0),
				_ => null,
			});
		});
	}

	/// <summary>
	/// Runs the scripts in order in the frame; the callback gets a message whose arguments hold the
	/// value of each script at its index. It is called on the UI thread after the current message.
	/// </summary>
	public void EvaluateJavaScript(string[] scripts, CefFrame frame, MessageDelegate callback)
	{
		var message = CefProcessMessage.Create("EvaluateJavaScript");
		var arguments = message.Arguments;
		for (int i = 0; i < scripts.Length; i++)
		{
			CefV8Value value = CefV8Value.CreateUndefined();
			frame?.V8Context.TryEval(scripts[i], out value, out _);
			arguments.SetValue(i, value.ToCefValue());
		}
		if (callback != null)
			InvokeIfRequired(() => BeginInvokeOrRun(() => callback(message)));
	}

	private void BeginInvokeOrRun(Action action)
	{
		if (IsHandleCreated)
			BeginInvoke(action);
		else
			action();
	}

	public void AddMessageReceiveDelegate(string name, FrameMessageDelegate handler) => messageDelegates[name] = handler;

	public void AddMessageReceiveDelegate(CefNamesMsgOut name, FrameMessageDelegate handler) => AddMessageReceiveDelegate(name.ToString(), handler);

	public void RemoveMessageReceiveDelegate(string name) => messageDelegates.Remove(name);

	/// <summary>
	/// Hands a message from the page side to the delegate registered for its name.
	/// </summary>
	internal bool OnProcessMessage(CefBrowser browser, CefProcessMessage message, CefFrame frame)
	{
		if (message == null || !messageDelegates.TryGetValue(message.Name, out var handler))
			return false;
		handler(message, frame ?? browser?.GetMainFrame());
		return true;
	}

	public void SendMessageToRenderProcess(CefProcessMessage message, CefFrame frame)
	{
		Browser?.SendProcessMessage(CefProcessId.Renderer, message);
	}

	/// <summary>
	/// Sends the message to the page side; the answer, a message of the same name, goes to the
	/// callback once.
	/// </summary>
	public void SendMessageToRenderProcess(CefProcessMessage message, FrameMessageDelegate callback)
	{
		if (callback != null)
		{
			FrameMessageDelegate once = null;
			once = (m, f) =>
			{
				if (messageDelegates.TryGetValue(message.Name, out var current) && current == once)
					messageDelegates.Remove(message.Name);
				callback(m, f);
			};
			messageDelegates[message.Name] = once;
		}
		Browser?.SendProcessMessage(CefProcessId.Renderer, message);
	}

	/// <summary>
	/// Defines window[name] in the page as a function whose calls come back as FunctionCallback
	/// messages carrying the name, the call's arguments and the listed properties of the element
	/// it was called for.
	/// </summary>
	public void RegisterFunctionCallback(string name, params string[] properties)
	{
		registeredCallbacks.Add(name);
		DefineFunctionCallback(name, MainFrame, properties);
	}

	private void DefineFunctionCallback(string name, CefFrame frame, params string[] properties)
	{
		if (frame == null)
			return;
		var props = string.Join(",", properties.Select(p => "'" + JsEncode(p) + "'"));
		frame.ExecuteJavaScript($"window['{JsEncode(name)}'] = function() {{ var a = Array.prototype.slice.call(arguments); var p = [{props}]; if (a.length > 0 && a[0] && typeof a[0] === 'object') p.forEach(function(k) {{ a.push(a[0][k]); }}); if (window.__cefFunctionCallback) window.__cefFunctionCallback('{JsEncode(name)}', a); }};", frame.Url, 0);
	}

	internal static string JsEncode(string s) => (s ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/");

	/// <summary>
	/// A JS array literal of the strings.
	/// </summary>
	/// <summary>
	/// Appends to the builder a JavaScript array of the strings, which are already escaped for a
	/// string literal.
	/// </summary>
	public static void GenerateJSArray(System.Text.StringBuilder builder, IEnumerable<string> escapedValues)
	{
		builder.Append('[');
		bool first = true;
		foreach (string value in escapedValues ?? Enumerable.Empty<string>())
		{
			if (!first)
				builder.Append(',');
			builder.Append('\'').Append(value).Append('\'');
			first = false;
		}
		builder.Append(']');
	}

	public static string GenerateJSArray(IEnumerable<string> values, bool quote = true) => "[" + string.Join(",", (values ?? Enumerable.Empty<string>()).Select(v => quote ? "'" + JsEncode(v) + "'" : v)) + "]";

	#endregion

	#region Document text

	/// <summary>
	/// Reads a string from the page; when the page gives nothing back, falls back to the text the
	/// control was given.
	/// </summary>
	private void GetString(string script, CefFrame frame, Func<string> fallback, Action<string> callback)
	{
		EvaluateJavaScript(script, frame, message =>
		{
			var value = message.Arguments.GetString(0);
			callback(value ?? fallback());
		});
	}

	private string KeptBody()
	{
		var html = MainFrame?.GetSource();
		if (string.IsNullOrEmpty(html))
			html = documentHtml;
		int start = html.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
		if (start < 0)
			return html;
		start = html.IndexOf('>', start) + 1;
		int end = html.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
		return end > start ? html.Substring(start, end - start) : html.Substring(start);
	}

	private string KeptDocument()
	{
		var html = MainFrame?.GetSource();
		return string.IsNullOrEmpty(html) ? documentHtml : html;
	}

	public void GetInnerHtml(Action<string> callback) => GetString("document.body ? document.body.innerHTML : ''", MainFrame, KeptBody, callback);

	public void GetInnerHtml(Action<string> callback, CefFrame frame) => GetString("document.body ? document.body.innerHTML : ''", frame, KeptBody, callback);

	public void GetCleanedInnerHtml(Action<string> callback) => GetCleanedInnerHtml(callback, HtmlCleanType.Full);

	public void GetCleanedInnerHtml(Action<string> callback, HtmlCleanType cleanType) => GetInnerHtml(html => callback(CleanHtml(html)));

	public void GetCleanedDocumentHtml(Action<string> callback) => GetCleanedDocumentHtml(callback, HtmlCleanType.Full);

	public void GetCleanedDocumentHtml(Action<string> callback, HtmlCleanType cleanType) =>
		GetString("document.documentElement ? document.documentElement.outerHTML : ''", MainFrame, KeptDocument, html => callback(CleanHtml(html)));

	public void GetCleanedSelectedHtml(Action<string> callback) => GetString(SelectedHtmlScript, MainFrame, () => string.Empty, html => callback(CleanHtml(html)));

	public void GetSelectedText(Action<string> callback) => GetString("window.getSelection().toString()", MainFrame, () => string.Empty, callback);

	public void GetSelectedText(Action<string> callback, CefFrame frame) => GetString("window.getSelection().toString()", frame, () => string.Empty, callback);

	public void GetSelectedHtmlAndText(Action<string, string> callback)
	{
		EvaluateJavaScript(new[] { SelectedHtmlScript, "window.getSelection().toString()" }, MainFrame, message =>
			callback(message.Arguments.GetString(0) ?? string.Empty, message.Arguments.GetString(1) ?? string.Empty));
	}

	private const string SelectedHtmlScript = "(function() { var s = window.getSelection(); if (!s.rangeCount) return ''; var d = document.createElement('div'); d.appendChild(s.getRangeAt(0).cloneContents()); return d.innerHTML; })()";

	/// <summary>
	/// The document's text, at most maxLength characters when maxLength is positive.
	/// </summary>
	public void GetDocumentText(int maxLength, bool trim, Action<string> callback) => GetDocumentText(maxLength, trim, callback, MainFrame);

	/// <summary>
	/// The text of the frame's document, at most maxLength characters when maxLength is positive.
	/// </summary>
	public void GetDocumentText(int maxLength, bool trim, Action<string> callback, CefFrame frame)
	{
		GetString("document.body ? document.body.innerText : ''", frame ?? MainFrame, () => System.Text.RegularExpressions.Regex.Replace(KeptBody(), "<[^>]*>", " "), text =>
		{
			text ??= string.Empty;
			if (trim)
				text = text.Trim();
			if (maxLength > 0 && text.Length > maxLength)
				text = text.Substring(0, maxLength);
			callback(text);
		});
	}

	public void GetStyles(Action<string> callback) => GetString(StylesScript, MainFrame, () => string.Empty, callback);

	public void GetCleanedStyles(Action<string> callback) => GetString(StylesScript, MainFrame, () => string.Empty, callback);

	private string StylesScript => "(function() { var r = ''; var l = document.querySelectorAll('style'); var skip = " + GenerateJSArray(CustomCleanupCssIds) + "; for (var i = 0; i < l.length; i++) { if (skip.indexOf(l[i].id) < 0 && skip.indexOf(l[i].title) < 0) r += l[i].innerHTML; } return r; })()";

	/// <summary>
	/// Removes the editor-only markup registered in the cleanup lists.
	/// </summary>
	private string CleanHtml(string html)
	{
		if (string.IsNullOrEmpty(html))
			return html ?? string.Empty;
		foreach (var id in CustomCleanupCssIds.Concat(CustomCleanupIds))
			html = System.Text.RegularExpressions.Regex.Replace(html, "<style[^>]*(id|title)=\"" + System.Text.RegularExpressions.Regex.Escape(id) + "\"[^>]*>.*?</style>", string.Empty, System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		return html;
	}

	public void SetInnerHtml(string html) => SetInnerHtml(GetSetInnerHtmlJsBase(new StringBuilder(html ?? string.Empty), (list, v) => list.Add("document.body.innerHTML = " + v + ";")), MainFrame);

	/// <summary>
	/// Runs the statements built by GetSetInnerHtmlJsBase in the frame.
	/// </summary>
	public void SetInnerHtml(IReadOnlyList<string> scripts, CefFrame frame)
	{
		foreach (var script in scripts)
			frame?.ExecuteJavaScript(script, frame.Url, 0);
		OnDocumentChange(new DocumentChangeEventArgs(DocumentChangeType.NewInnerHtmlSet, frame));
	}

	/// <summary>
	/// Statements that build the HTML in a page variable in pieces, followed by what the caller
	/// adds using that variable's name.
	/// </summary>
	public IReadOnlyList<string> GetSetInnerHtmlJsBase(StringBuilder html, Action<List<string>, string> finish)
	{
		const int chunk = 65536;
		const string name = "window.__cefHtml";
		var list = new List<string> { name + " = '';" };
		var text = html?.ToString() ?? string.Empty;
		for (int i = 0; i < text.Length; i += chunk)
			list.Add(name + " += '" + JsEncode(text.Substring(i, Math.Min(chunk, text.Length - i))) + "';");
		finish?.Invoke(list, name);
		return list;
	}

	public void SetSelectedHtml(string html) => ExecuteJavaScript("document.execCommand('insertHTML', false, '" + JsEncode(html) + "');");

	public void SetSelectedText(string text) => ExecuteJavaScript("document.execCommand('insertText', false, '" + JsEncode(text) + "');");

	public void InsertStyle(string css) => InsertStyle(css, null, MainFrame);

	public void InsertStyle(string css, string title) => InsertStyle(css, title, MainFrame);

	/// <summary>
	/// Adds a style element to the head; a title names it for RemoveStyleWithTitle.
	/// </summary>
	public void InsertStyle(string css, string title, CefFrame frame)
	{
		var t = title == null ? "" : "s.title = '" + JsEncode(title) + "'; s.id = '" + JsEncode(title) + "';";
		ExecuteJavaScript("(function() { var s = document.createElement('style'); " + t + " s.innerHTML = '" + JsEncode(css) + "'; (document.head || document.documentElement).appendChild(s); })();", frame);
	}

	/// <summary>Mail CSS: the style element with the id is replaced.</summary>
	void MailClient.UI.Mail.IWebBrowserEx.InsertStyle(string css, string id)
	{
		RemoveStyleWithTitle(id);
		InsertStyle(css, id);
	}

	/// <summary>Mail CSS: a new style element is added beside any with the same id.</summary>
	void MailClient.UI.Mail.IWebBrowserEx.InsertNewStyle(string css, string? id) => InsertStyle(css, id!);

	public void AppendStyle(string css, CefFrame frame) => InsertStyle(css, null, frame);

	public void AppendStyle(string css, string title, CefFrame frame) => InsertStyle(css, title, frame);

	public void RemoveStyleWithTitle(string title) => RemoveStyleWithTitle(title, MainFrame);

	public void RemoveStyleWithTitle(string title, CefFrame frame) =>
		ExecuteJavaScript("(function() { var l = document.querySelectorAll('style'); for (var i = 0; i < l.length; i++) if (l[i].title == '" + JsEncode(title) + "') l[i].parentNode.removeChild(l[i]); })();", frame);

	/// <summary>
	/// Removes the style elements registered for cleanup, except those kept on purpose.
	/// </summary>
	public void CleanupStyles()
	{
		foreach (var id in CustomCleanupCssIds.Except(CustomNonCleanupCssIds))
			RemoveStyleWithTitle(id);
	}

	public string GetScrollBarStyle() => UseStyledScrollbars
		? (UseNarrowScrollbars ? "::-webkit-scrollbar { width: 8px; height: 8px; }" : "::-webkit-scrollbar { width: 12px; height: 12px; }")
		: string.Empty;

	/// <summary>
	/// Copies the selection: CopyNeeded gets its HTML and may change it or copy it itself; otherwise
	/// the HTML (with the plain text) goes to the clipboard, or the page copies when nothing was read.
	/// </summary>
	public void Copy()
	{
		GetSelectedHtmlAndText((html, text) =>
		{
			var e = new CopyNeededEventArgs(CleanHtml(html));
			CopyNeeded?.Invoke(this, e);
			if (e.Handled)
				return;
			if (string.IsNullOrEmpty(e.Html))
			{
				MainFrame?.Copy();
				return;
			}
			var data = new DataObject();
			data.SetData(DataFormats.Html, e.Html);
			data.SetData(DataFormats.UnicodeText, string.IsNullOrEmpty(text) ? e.Html : text);
			Clipboard.SetDataObject(data, true);
		});
	}

	public void Cut() => MainFrame?.Cut();

	public void Paste() => MainFrame?.Paste();

	/// <summary>
	/// "#rrggbb", "rgb(r, g, b)" or a colour name as a colour; Color.Empty when it cannot be read.
	/// </summary>
	protected static Color GetColorFromString(string value)
	{
		if (string.IsNullOrWhiteSpace(value))
			return Color.Empty;
		value = value.Trim();
		var m = System.Text.RegularExpressions.Regex.Match(value, @"^rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*(,\s*([\d.]+)\s*)?\)$");
		if (m.Success)
		{
			int alpha = m.Groups[5].Success ? (int)Math.Round(double.Parse(m.Groups[5].Value, CultureInfo.InvariantCulture) * 255) : 255;
			return alpha == 0 ? Color.Empty : Color.FromArgb(alpha, int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value));
		}
		try
		{
			return ColorTranslator.FromHtml(value);
		}
		catch (Exception)
		{
			return Color.Empty;
		}
	}

	#endregion
}
