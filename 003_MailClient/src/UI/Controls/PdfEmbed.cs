/*
 * Shows a PDF inside a CEF browser through the browser's PDF viewer plugin and bridges the viewer
 * to .NET events. CreateHandle attaches the browser callbacks once, and Dispose detaches them.
 * LoadPdf records the file path, optionally a stream, and loads the URL with the control's
 * background color added to the fragment. When a file URL matching that path is requested, the
 * stream is served once through PdfResourceHandler. After each frame loads, injected script
 * forwards plugin messages to registered JavaScript callbacks that arrive in
 * WebBrowser_JsFunctionCallback, which raises page-count, page, load and unknown-message events
 * tagged with the frame URL. Zoom, page and style commands reach the plugin via postMessage, and
 * BeforeBrowse keeps the browser on the PDF, opening web and mailto links elsewhere.
 */
using InternetProtocol;
using MailClient.Accounts.Mail;
using MailClient.BaseProtocol;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Mail;
using MailClient.UI.Forms;
using MailClient.Utils;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using MailClient.Common.UI;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using static MailClient.BaseProtocol.BaseProtocol;
using MailClient.HtmlOperations;
using System.Drawing;

namespace MailClient.UI.Controls
{
    public class PdfEmbed : CefWebBrowserEx, IPdfControl
    {
        /// <summary>
        /// Set while CurrentPageDidChange handlers run, so a handler calling SetCurrentPage does
        /// not post a goToPage back to the viewer.
        /// </summary>
        bool changingPage = false;
        /// <summary>
        /// Last zoom passed to SetZoom, reapplied on each resize.
        /// </summary>
        string zoomStr = "100";
        /// <summary>
        /// URL of the PDF being shown; BeforeBrowse and the resource handler compare requests
        /// against its absolute path.
        /// </summary>
        string pdfFilePath = string.Empty;
        /// <summary>
        /// Stream to serve for the next matching file request; set to null once it is handed to a
        /// handler.
        /// </summary>
        Stream? stream;
        private readonly CancellationTokenSource cts;
        /// <summary>
        /// Prevents the browser callbacks from being attached twice when the handle is recreated,
        /// and lets Dispose detach only what was attached.
        /// </summary>
        bool callbacksRegistered;
        #region public events & delegates

        public event EventHandler? PdfDidLoad;
        public event EventHandler? PdfFrameLoaded;
        public event EventHandler<global::MailClient.UI.Controls.IntEventArgs>? PageCountDidChange;
        public event EventHandler<global::MailClient.UI.Controls.IntEventArgs>? CurrentPageDidChange;
        public event EventHandler<global::MailClient.UI.Controls.ErrorEventArgs>? Error;
        public event EventHandler<StrEventArgs>? PdfViewerContentLoaded;
        public event EventHandler<StrJsonEventArgs>? UnknownPluginMessage;
        #endregion public events & delegates

        /// <summary>
        /// These nested types hide the shared IntEventArgs and ErrorEventArgs inside this class and
        /// add the URL of the frame that produced the event; they still derive from the base types
        /// the events declare.
        /// </summary>
        public class IntEventArgs : global::MailClient.UI.Controls.IntEventArgs, IUrlScopedEventArgs {
            #region public properties
            public string Url { get; }
            #endregion

            #region constructors

            public IntEventArgs(int value, string url) {
                Value = value;
                Url = url;
            }
            #endregion constructors
        }

        public class StrEventArgs : EventArgs, IUrlScopedEventArgs {
            #region public properties
            public string Url { get; }
            public string Value { get; }

            #endregion

            #region constructors

            public StrEventArgs(string value, string url) {
                Value = value;
                Url = url;
            }
            #endregion constructors
        }

        
        /// <summary>
        /// JsonValue returns the same string as Value under a name that marks it as JSON serialized
        /// by the viewer script.
        /// </summary>
        public class StrJsonEventArgs : StrEventArgs, IUrlScopedEventArgs {
            #region public properties and indexers
            public string JsonValue => Value;
            #endregion
            #region constructors
            public StrJsonEventArgs(string jsonValue, string url) : base(jsonValue, url) { }
            #endregion constructors
        }

        public class ErrorEventArgs : global::MailClient.UI.Controls.ErrorEventArgs, IUrlScopedEventArgs
        {
            #region public properties
            public string Url { get; }
            #endregion
            #region constructors
            public ErrorEventArgs(Exception exception, string url) : base(exception)
            {
                Url = url;
            }
            #endregion constructors
        }

        public PdfEmbed()
        {
            // Plugins are enabled so the browser's built-in PDF viewer can render the document.
            if (BrowserSettings != null)
                BrowserSettings.Plugins = CefState.Enabled;
            cts = new CancellationTokenSource();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the stream only while no resource handler has taken it, because handing it
            // over sets the field to null.
            stream?.Dispose();
            cts.CancelSafely();

            if (callbacksRegistered)
            {
                BeforeBrowse -= WebBrowser_BeforeBrowse;
                LoadEnd -= WebBrowser_LoadEnd;
                LoadStarted -= WebBrowser_LoadStarted;
                ResourceHandler -= PdfEmbed_ResourceHandler;
                RemoveMessageReceiveDelegate("FunctionCallback");
                callbacksRegistered = false;
            }
            base.Dispose(disposing);
        }

        protected override void CreateHandle()
        {
            base.CreateHandle();
            if (!callbacksRegistered)
            {
                BeforeBrowse += WebBrowser_BeforeBrowse;
                LoadEnd += WebBrowser_LoadEnd;
                LoadStarted += WebBrowser_LoadStarted;
                ResourceHandler += PdfEmbed_ResourceHandler;
                // Messages under this name are decoded by WebBrowser_JsFunctionCallback, whose
                // first argument names the JavaScript function that was called.
                AddMessageReceiveDelegate("FunctionCallback", WebBrowser_JsFunctionCallback);
                callbacksRegistered = true;
            }
        }

        private void PdfEmbed_DocumentChange(object sender, DocumentChangeEventArgs e)
        {
            if (e.ChangeType == DocumentChangeType.BeforeAnyDocumentChange) {
                e.Frame.ExecuteJavaScript(@"	if (!document.head) {
		document.documentElement.prepend(document.createElement(""head""));
	}
	var style = document.createElement('style');
	style.innerText = 'body { background-color: transparent !important; }';
	document.head.appendChild(style);", e.Frame.Url, 0);
            }
        }

        /// <summary>
        /// Serves the held stream as a 200 application/pdf response of unknown length (-1); read
        /// failures go to the onError callback.
        /// </summary>
        private class PdfResourceHandler : BaseProtocol.BaseProtocol
        {
            private readonly Action<Exception> onError;

            public PdfResourceHandler(Stream stream, Action<Exception> onError)
            {
                this.stream = stream;
                this.onError = onError;
            }

            protected override void GetResponseHeaders(CefResponse response, out long responseLength, out string? redirectUrl)
            {
                redirectUrl = null;
                responseLength = -1;

                response.MimeType = "application/pdf";
                response.Status = 200;
                response.StatusText = "OK";
            }

            protected override bool ProcessRequest(CefRequest request, CefCallback callback)
            {
                // Declines the request once cancellation is requested or when it has no URL;
                // otherwise continues at once so CEF reads headers and body.
                if (cancellationTokenSource.IsCancellationRequested || string.IsNullOrEmpty(request.Url))
                {
                    return false;
                }
                callback.Continue();
                return true;
            }

            protected override void OnReadError(Exception ex)
            {
                onError(ex);
            }
        }

        private void PdfEmbed_ResourceHandler(object sender, ResourceHandlerEventArgs e)
        {
            // Without a pending stream, the request gets no handler from this method.
            if (stream == null)
                return;
            
            var url = e.Request.Url;
            Uri uri = new Uri(url);
            // Only a file URL whose path matches pdfFilePath, ignoring case, gets the stream; only
            // AbsolutePath is compared, so a request for the same file with another fragment still
            // matches.
            if (uri.Scheme == "file" 
                && new Uri(pdfFilePath).AbsolutePath.Equals(uri.AbsolutePath, StringComparison.CurrentCultureIgnoreCase))
            {
                var handler = new PdfResourceHandler(stream, 
                    ex => this.SafeBeginInvoke(()=> Error?.Invoke(this, new ErrorEventArgs(ex, url))));
                e.Handler = handler;
                stream = null; // avoid passing it on other frames (eg in case of a refresh)
            }
        }

        public virtual void LoadPdf(string url)
        {
            // Loading by URL drops any pending stream, so the browser reads the file itself.
            pdfFilePath = url;
            stream = null;
            Load(url);
        }

        public virtual void LoadPdf(Stream stream, string url)
        {
            pdfFilePath = url;
            this.stream = stream;
            Load(url);
        }

        private void Load(string url)
        {
            var urlBuilder = new UriBuilder(url);
            if (BackColor != Color.Empty)
            {
                // Background color as 0xAARRGGBB hex; opaque white has ToArgb -1, which unchecked
                // turns into 0xFFFFFFFF.
                string backgroundColor = $"0x{unchecked((uint)BackColor.ToArgb()):X8}";
                // A background-color already in the fragment is kept; otherwise it is added next
                // to the other fragment parameters.
                NameValueCollection nv = HttpUtility.ParseQueryString(urlBuilder.Fragment.TrimStart('#'));
                if (string.IsNullOrWhiteSpace(nv["background-color"]))
                {
                    nv["background-color"] = backgroundColor;
                    urlBuilder.Fragment = nv.ToString();
                }
            }
            url = urlBuilder.ToString();
            base.Load(url);
        }

        public virtual void SetZoom(string zoom)
        {
            zoomStr = zoom;
            ApplyZoom(zoomStr);
        }

        public virtual void SetCurrentPage(int index)
        {
            if (!changingPage)
            {
                // The index is inserted as a numeric literal; nothing is posted while a
                // page-change event is being handled.
                string js = $"var plugin = document.getElementById('plugin'); plugin.postMessage({{ type: 'goToPage', page: {index} }});";
                ExecuteJavaScript(js);
            }
        }

        public Control AsControl()
        {
            return this;
        }

        /// <summary>
        /// A numeric zoom becomes an integer fraction, so "150" posts 150/100, which the script
        /// evaluates to 1.5, and "12.7" becomes 12/100; other strings are JavaScript-encoded and
        /// posted quoted. Nothing is posted when the page has no plugin element.
        /// </summary>
        protected virtual void ApplyZoom(string str)
        {
            string percent;
            if (double.TryParse(str, out double zoom))
                percent = $"{((int)zoom)}/100";
            else
                percent = $"'{JsUtils.JavaScriptStringEncode(str ?? string.Empty)}'";
            string script = $"var plugin = document.getElementById('plugin'); if (plugin) plugin.postMessage({{ type: 'zoom',  zoom: {percent} }});";

            ExecuteJavaScript(script);
        }

        public void InsertStyle(string style, string id)
        {
            // Both values are encoded for a single-quoted JavaScript string, so quotes or line
            // breaks in the CSS cannot break out of the literal.
            style = JsUtils.JavaScriptStringEncode(style);
            id = JsUtils.JavaScriptStringEncode(id);
            string js = $"var plugin = document.getElementById('plugin'); if (plugin) plugin.postMessage({{ type: 'insertStyle',  style: '{style}', id: '{id}' }});";
            ExecuteJavaScript(js);
        }
                
        protected override void OnResize(EventArgs args)
        {
            base.OnResize(args);
            ApplyZoom(zoomStr);
        }

        private void WebBrowser_LoadStarted(object? sender, LoadStartEventArgs e)
        {
            // The four functions are registered at every load start, so the script injected at
            // load end can call them in the new page.
            RegisterFunctionCallback("pageCountChanged");
            RegisterFunctionCallback("pageChanged");
            RegisterFunctionCallback("documentLoaded");
            RegisterFunctionCallback("unknownMessage");
        }

        private void WebBrowser_LoadEnd(object? sender, LoadEndEventArgs e)
        {
            // Blank frames contain no viewer and are skipped.
            if (e.Frame.Url == "about:blank")
                return;
            
            // Maps viewer messages to the registered functions: dimension changes give the page
            // count, viewport messages with firstPage give the current page, documentLoaded passes
            // its load state, and anything else is sent on as JSON.
            var js = @"
				window.addEventListener('message', receiveMessage, false);

				function receiveMessage(message)
				{
					switch (message.data.type.toString()) 
					{
						case 'documentDimensionsChanged':
							pageCountChanged(message.data.pageCount);
							break;
						case 'viewport':
							if (typeof(message.data.firstPage) != 'undefined')
								pageChanged(message.data.firstPage);
							break;
						case 'documentLoaded':
							documentLoaded(message.data.load_state.toString());
							break;
						default:
							unknownMessage(JSON.stringify(message.data));
					}
			}";

            ExecuteJavaScript(js);

            string styleSection = GetScrollBarStyle();
            if (!string.IsNullOrWhiteSpace(styleSection))
                InsertStyle(styleSection, "scrollbars");

            if (BackColor != Color.Empty)
            {
                string styleSection2 = @"body { background-color: " + BackColor.ToHtml() + "; }";
                InsertStyle(styleSection2, "default-background-color");
            }

            // PDF Viewer registration
            ExecuteJavaScript("var plugin = document.getElementById('plugin'); plugin.postMessage({ type: 'register' });");

            PdfFrameLoaded?.Invoke(this, EventArgs.Empty);
        }

        private void WebBrowser_JsFunctionCallback(CefProcessMessage message, CefFrame frame)
        {
            using (var args = message.Arguments)
            {
                var funcName = args.GetString(0);

                switch (funcName)
                {
                    case "pageCountChanged":
                        // Argument 0 is the function name and argument 1 its single parameter, as
                        // passed by the injected receiveMessage script.
                        PageCountDidChange?.Invoke(this, new IntEventArgs(args.GetInt(1), frame.Url)); // PageCount and Url
                        break;

                    case "pageChanged":
                        changingPage = true;
                        CurrentPageDidChange?.Invoke(this, new IntEventArgs(args.GetInt(1), frame.Url)); // CurrentPage and Url
                        changingPage = false;
                        break;

                    case "documentLoaded":
                        PdfViewerContentLoaded?.Invoke(this, new StrEventArgs(args.GetString(1), frame.Url));
                        // PdfViewerContentLoaded fires for every load state; PdfDidLoad fires only
                        // when the state is exactly success.
                        if (PdfDidLoad != null && args.GetString(1) == "success")
                            PdfDidLoad(this, EventArgs.Empty);
                        break;
                    
                    case "unknownMessage":
                        UnknownPluginMessage?.Invoke(this, new StrJsonEventArgs(args.GetString(1), frame.Url));
                        break;
                }
            }
        }
        
        private void WebBrowser_BeforeBrowse(object? sender, BrowseEventArgs e)
        {
            Uri uri;
            // The request URL is translated first; a bare www address gets an http prefix so it
            // parses as an absolute URI.
            string? url = InternetProtocol.MsgProtocol.TranslateRequestUrl(e.Request.EnsureNotNull());

            if (url?.StartsWith("www", StringComparison.CurrentCultureIgnoreCase) == true)
                url = "http://" + url;

            // URLs that do not parse are cancelled; about: URLs pass through.
            try
            {
                uri = new Uri(url ?? string.Empty);
                if (uri.Scheme == InternetProtocol.AboutProtocol.SchemeName)
                    return;
            }
            catch
            {
                e.Cancel = true;
                return;
            }
            // File navigation is allowed only to the loaded PDF's path, compared ignoring case; if
            // pdfFilePath is not a valid URI the navigation is cancelled.
            if (uri.Scheme == InternetProtocol.FileProtocol.SchemeName) {
                try
                {
                    Uri pdfFileUri = new Uri(pdfFilePath);
                    if(pdfFileUri.AbsolutePath.Equals(uri.AbsolutePath, StringComparison.CurrentCultureIgnoreCase)) {
                        // loading into this iframe is allowed
                        return;
                    }
                }catch { }
                e.Cancel = true;
                return;
            }

            // Every remaining navigation is cancelled in the control; http, https and ftp links
            // open externally, and mailto links open a new message form on the UI thread.
            e.Cancel = true;

            if (uri.Scheme == InternetProtocol.HttpProtocol.SchemeName ||
                uri.Scheme == InternetProtocol.HttpsProtocol.SchemeName ||
                uri.Scheme == InternetProtocol.FtpProtocol.SchemeName)
            {
                UIUtils.OpenUrl(uri.AbsoluteUri);
            }
            else if (uri.Scheme.Equals(InternetProtocol.MailToProtocol.SchemeName, StringComparison.InvariantCultureIgnoreCase))
                this.SafeBeginInvoke(() => {
                    // Drops the seven-character "mailto:" prefix, leaving the address part.
                    string s = uri.OriginalString.Substring(7);
                    try
                    {
                        formSendMail.CreateNew(MailAddress.Create(s), null).Show();
                    } catch(InvalidOperationException) { } // open only once when not disabled
                });
        }

        #region inner types

        /// <summary>
        /// Lets handlers read the originating frame URL from any of the nested event argument
        /// types.
        /// </summary>
        public interface IUrlScopedEventArgs
        {
            string Url { get; }
        }

        #endregion inner types
    }
}
