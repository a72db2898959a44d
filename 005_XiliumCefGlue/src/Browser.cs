/*
 * Wraps a macOS WebKit WebView in the CefBrowser object model. The constructor builds and
 * configures the view and hooks its resource-load, frame-load, policy, UI and editing callbacks.
 * Each callback turns a WebKit event into calls on the CefClient's request, load, life-span,
 * display and context-menu handlers. Request and response objects are kept in two dictionaries
 * keyed by WebKit's load identifier, so later events for the same resource can pass both to the
 * handlers. Frame queries walk the WebFrame tree depth first from the main frame, and process
 * messages are delivered in-process on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using AppKit;
using Foundation;
using ObjCRuntime;
using WebKit;
using static System.Windows.Forms.Mac.Extensions;

namespace Xilium.CefGlue
{
    /// <summary>
    /// Owns one CefWebView and bridges its WebKit callbacks to the CefClient handlers; Dispose
    /// detaches those callbacks and releases the view and frames.
    /// </summary>
    public sealed class CefBrowser : IDisposable
    {
        /// <summary>
        /// The wrapped WebKit view; Dispose sets it to null, after which members that read it can
        /// no longer be used.
        /// </summary>
        internal CefWebView webView;
        internal CefBrowserHost host;
        internal CefClient client;
        internal CefWindowInfo windowInfo;
        internal CefBrowserSettings settings;
        internal CefRequestContext requestContext;
        /// <summary>
        /// CefFrame wrappers keyed by the native WebFrame handle cast to long; frame events reach
        /// only entries found here, and closing a frame removes its entry.
        /// </summary>
        internal Dictionary<long, CefFrame> frames;

        /// <summary>
        /// Created lazily by GetRenderProcessHandler, so each browser gets its own instance.
        /// </summary>
        private CefRenderProcessHandler renderProcessHandler;
        /// <summary>
        /// Requests keyed by the identifier object WebKit assigns to each resource load; entries
        /// are added when a load starts or is resent and removed when it finishes or fails.
        /// </summary>
        private Dictionary<NSObject, NSUrlRequest> requestsByIdentifier = new Dictionary<NSObject, NSUrlRequest>();
        /// <summary>
        /// Last response received for each resource identifier, read at completion so request and
        /// response can be reported together.
        /// </summary>
        private Dictionary<NSObject, NSUrlResponse> responsesByIdentifier = new Dictionary<NSObject, NSUrlResponse>();
        /// <summary>
        /// Delegates are held in fields so they stay referenced while assigned to the view and can
        /// be disposed when handlers are unregistered.
        /// </summary>
        private PolicyDelegate policyDelegate;
        private CefWebViewUIDelegate uiDelegate;
        private CefWebViewEditingDelegate editingDelegate;
        /// <summary>
        /// Runs once per process before the first CefBrowser is used; the values go to the
        /// application's standard user defaults, so they affect every WebView in the process, not
        /// only this one.
        /// </summary>
        static CefBrowser()
        {
            // Disable some annoying options
            var defaults = NSUserDefaults.StandardUserDefaults;
            // Ignore Option+Click to open inspector
            defaults.SetBool(false, "WebKitDeveloperExtras");
            defaults.SetBool(false, "WebKitWebSecurityEnabled"); // Disable CORS policy
            defaults.Synchronize();
        }

        internal CefBrowser(CefBrowserHost host, CefClient client, CefWindowInfo windowInfo, CefBrowserSettings settings, CefRequestContext requestContext)
        {
            this.host = host;
            this.client = client;
            this.windowInfo = windowInfo;
            this.settings = settings;
            this.requestContext = requestContext;

            this.frames = new Dictionary<long, CefFrame>();

            // The view must exist before handlers are registered and settings applied, since both
            // read the webView field.
            webView = new CefWebView();
            webView.WantsLayer = true;
            webView.Preferences.TabsToLinks = true;
            // Pages are not kept in WebKit's back-forward page cache, so history navigation loads
            // them again.
            webView.Preferences.UsesPageCache = false;

            // Handlers are attached before any navigation can start, so events from the first load
            // are seen.
            RegisterWebViewEventHandlers();
            ApplySettings(webView, settings);
        }

        internal void RegisterWebViewEventHandlers()
        {
            // IWebResourceLoadDelegate
            webView.OnIdentifierForInitialRequest += OnIdentifierForInitialRequest;
            // Assigned rather than added because this callback returns the request to use;
            // UnregisterWebViewEventHandlers clears it by setting null.
            webView.OnSendRequest = OnSendRequest;
            webView.OnReceivedResponse += OnReceivedResponse;
            webView.OnFailedLoading += OnFailedLoading;
            webView.OnFinishedLoading += OnFinishedLoading;

            // IWebPolicyDelegate
            policyDelegate = new PolicyDelegate(this);
            // The delegate decides navigation and new-window policy by calling back into
            // DecidePolicyForNavigation and DecidePolicyForNewWindow.
            webView.PolicyDelegate = policyDelegate;

            // Frame-level load events, forwarded either to the matching CefFrame or to the
            // client's load handler.
            webView.StartedProvisionalLoad += WebViewStartedProvisionalLoad;
            webView.CommitedLoad += WebViewCommitedLoad;
            webView.FinishedLoad += WebViewFinishedLoad;
            webView.FailedLoadWithError += WebViewFailedLoadWithError;
            webView.WillCloseFrame += WebViewWillCloseFrame;
            webView.DidCreateJavaScriptContext += WebViewDidCreateJavaScriptContext;
            webView.ReceivedTitle += WebViewReceivedTitle;

            uiDelegate = new CefWebViewUIDelegate(this);
            // The UI delegate obtains context menu items through WebViewUIGetContextMenuItems.
            webView.UIDelegate = uiDelegate;

            editingDelegate = new CefWebViewEditingDelegate(this);
            webView.EditingDelegate = editingDelegate;
        }

        /// <summary>
        /// Reverses RegisterWebViewEventHandlers and also clears the download and resource-load
        /// delegates. Dispose calls it before releasing the view, so later WebKit callbacks no
        /// longer reach this browser after its fields are cleared.
        /// </summary>
        internal void UnregisterWebViewEventHandlers()
        {
            // IWebResourceLoadDelegate
            webView.OnIdentifierForInitialRequest -= OnIdentifierForInitialRequest;
            webView.OnSendRequest = null;
            webView.OnReceivedResponse -= OnReceivedResponse;
            webView.OnFailedLoading -= OnFailedLoading;
            webView.OnFinishedLoading -= OnFinishedLoading;

            webView.PolicyDelegate = null;

            webView.StartedProvisionalLoad -= WebViewStartedProvisionalLoad;
            webView.CommitedLoad -= WebViewCommitedLoad;
            webView.FinishedLoad -= WebViewFinishedLoad;
            webView.FailedLoadWithError -= WebViewFailedLoadWithError;
            webView.WillCloseFrame -= WebViewWillCloseFrame;
            webView.DidCreateJavaScriptContext -= WebViewDidCreateJavaScriptContext;
            webView.ReceivedTitle -= WebViewReceivedTitle;

            webView.UIDelegate = null;
            webView.SetEditingDelegate(null);
            webView.DownloadDelegate = null;
            webView.ResourceLoadDelegate = null;

            // Each delegate is disposed after being removed from the view, which also drops its
            // reference back to this browser.
            uiDelegate?.Dispose();
            uiDelegate = null;
            editingDelegate?.Dispose();
            editingDelegate = null;
            policyDelegate?.Dispose();
            policyDelegate = null;

            // Frames are cleaned up but stay in the dictionary; Dispose disposes and clears them
            // afterwards. An exception from one frame is logged and the loop moves on to the next.
            foreach (var f in frames.Values)
            {
                try
                {
                    f.Cleanup();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            }
        }

        #region Settings

        /// <summary>
        /// Only nonzero sizes and non-empty strings are copied, so a zero or empty setting keeps
        /// WebKit's default; sizes are cast to int, e.g. a DefaultFontSize of 16 sets the
        /// preference to 16.
        /// </summary>
        private void ApplySettings(CefWebView webView, CefBrowserSettings settings)
        {
            var prefs = webView.Preferences;
            if (settings.DefaultFontSize != 0) prefs.DefaultFontSize = (int)settings.DefaultFontSize;
            if (settings.DefaultFixedFontSize != 0) prefs.DefaultFixedFontSize = (int)settings.DefaultFixedFontSize;
            if (!string.IsNullOrEmpty(settings.StandardFontFamily)) prefs.StandardFontFamily = settings.StandardFontFamily;
            if (!string.IsNullOrEmpty(settings.FixedFontFamily)) prefs.FixedFontFamily = settings.FixedFontFamily;
            if (!string.IsNullOrEmpty(settings.DefaultEncoding)) prefs.DefaultTextEncodingName = settings.DefaultEncoding;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new CefBrowserHost around this browser on every call instead of returning the
        /// host passed to the constructor, so two calls give distinct objects.
        /// </summary>
        public CefBrowserHost GetHost() { return new CefBrowserHost(this); }

        #region Navigation methods

        public bool CanGoBack { get { return webView.CanGoBack(); } }
        public void GoBack() { webView.GoBack(); }

        public bool CanGoForward { get { return webView.CanGoForward(); } }
        public void GoForward() { webView.GoForward(); }

        public bool IsLoading { get { return webView.IsLoading; } }
        /// <summary>
        /// Reload uses the normal cache rules; ReloadIgnoreCache calls ReloadFromOrigin, which
        /// reloads from the server instead of cached copies.
        /// </summary>
        public void Reload() { webView.Reload(null); }
        public void ReloadIgnoreCache() { webView.ReloadFromOrigin(null); }
        /// <summary>
        /// The view passes itself as the sender argument that the WebKit action method takes.
        /// </summary>
        public void StopLoad() { webView.StopLoading(webView); }

        #endregion

        #region Browser info methods

        /// <summary>
        /// The native view handle serves as the browser identifier, so it is the same for any
        /// wrapper around the same view.
        /// </summary>
        public long Identifier { get { return (long)webView.Handle; } }

        /// <summary>
        /// Two browsers are the same only when they wrap the same view object; null gives false.
        /// </summary>
        public bool IsSame(CefBrowser that)
        {
            if (that == null) return false;
            return that.webView == webView;
        }

        /// <summary>
        /// Every browser reports itself as not being a popup.
        /// </summary>
        public bool IsPopup { get { return false; } }

        /// <summary>
        /// False when there is no main frame or its DOM document has not been created yet.
        /// </summary>
        public bool HasDocument { get { return webView.MainFrame?.DomDocument != null; } }

        #endregion

        #region Main Frame

        public CefFrame GetMainFrame()
        {
            return CefFrame.FromNative(webView.MainFrame, this);
        }

        public CefFrame GetFocusedFrame()
        {
            // Uses the selected frame, falling back to the main frame when none is selected.
            return CefFrame.FromNative(webView.SelectedFrame ?? webView.MainFrame, this);
        }

        /// <summary>
        /// Walks the whole frame tree and keeps the last frame whose handle matches; if none
        /// matches, null is passed to FromNativeOrNull.
        /// </summary>
        public CefFrame GetFrame(long identifier)
        {
            WebFrame frame = null;
            Iterate(webView.MainFrame, child => {
                if (identifier == (long)child.Handle)
                    frame = child;
            });

            return CefFrame.FromNativeOrNull(frame, this);
        }

        /// <summary>
        /// Names are compared with string equality across the whole tree; when several frames share
        /// a name the last one in depth-first order wins, e.g. two children both named "ad" yield
        /// the second.
        /// </summary>
        public CefFrame GetFrame(string name)
        {
            WebFrame frame = null;
            Iterate(webView.MainFrame, child => {
                if (name == child.Name)
                    frame = child;
            });

            return CefFrame.FromNativeOrNull(frame, this);
        }

        /// <summary>
        /// Counts every frame including the main frame: a page with two iframes, one holding a
        /// nested iframe, gives 4.
        /// </summary>
        public int FrameCount
        {
            get
            {
                var n = 0;
                Iterate(webView.MainFrame, child => n++);
                return n;
            }
        }

        /// <summary>
        /// Identifiers come out in the same depth-first order as GetFrameNames, so the two arrays
        /// match index by index.
        /// </summary>
        public long[] GetFrameIdentifiers()
        {
            var list = new List<long>();
            Iterate(webView.MainFrame, child => {
                list.Add((long)child.Handle);
            });
            return list.ToArray();
        }

        /// <summary>
        /// Pre-order depth-first walk: the callback sees a frame before its children, and children
        /// in ChildFrames order. Recursion depth equals the frame nesting depth.
        /// </summary>
        internal void Iterate(WebFrame frame, Action<WebFrame> dlg)
        {
            dlg(frame);
            foreach (WebFrame child in frame.ChildFrames)
                Iterate(child, dlg);
        }

        public string[] GetFrameNames()
        {
            var list = new List<string>();
            Iterate(webView.MainFrame, child => {
                list.Add(child.Name);
            });
            return list.ToArray();
        }

        #endregion

        #region Misc. Methods

        /// <summary>
        /// Delivery stays within this process: the target picks which in-process receiver gets the
        /// message, and any other target value returns false without sending anything.
        /// </summary>
        public bool SendProcessMessage(CefProcessId target, CefProcessMessage message)
        {
            CefUtility.WriteLine($"CefBrowser.SendProcessMessage({target}, {CefUtility.ToString(message)})");

            switch (target)
            {
                case CefProcessId.Browser:
                    return SendMessageToBrowser(message);

                case CefProcessId.Renderer:
                    return SendMessageToRenderer(message);
            }

            return false;
        }

        /// <summary>
        /// The message is copied, so the caller may reuse or dispose its own instance, then handed
        /// to this browser's render process handler on the main thread with Browser as the source.
        /// Returns true once the work is queued; a missing handler or an exception in it is not
        /// reported back.
        /// </summary>
        private bool SendMessageToRenderer(CefProcessMessage message)
        {
            message = message.Copy();
            NSApplication.SharedApplication.BeginInvokeOnMainThread(() => {
                try
                {
                    // Handle message on default renderer process handler.
                    var renderer = GetRenderProcessHandler();
                    renderer?.onProcessMessageReceived(this, CefProcessId.Browser, message);
                }
                catch (Exception)
                {
                }
            });
            return true;
        }

        /// <summary>
        /// Mirror of SendMessageToRenderer: the copy goes to the client with Renderer as the
        /// source, asynchronously on the main thread, and true is returned before it runs.
        /// </summary>
        private bool SendMessageToBrowser(CefProcessMessage message)
        {
            message = message.Copy();
            NSApplication.SharedApplication.BeginInvokeOnMainThread(() => {
                try
                {
                    client?.HandleProcessMessageReceived(this, CefProcessId.Renderer, message);
                }
                catch (Exception)
                {
                }
            });
            return true;
        }

        #endregion

        #endregion

        #region Webview event handlers

        /// <summary>
        /// First callback for a resource load: derives an identifier object from the request and
        /// records the request under it, so later callbacks carrying that identifier can find it.
        /// </summary>
        private NSObject OnIdentifierForInitialRequest(NSObject sender, NSUrlRequest request, WebDataSource dataSource)
        {
            var identifier = request.ToIdentifier();
            requestsByIdentifier[identifier] = request;
            return identifier;
        }

        /// <summary>
        /// Called before each request is sent, redirects included; WebKit loads the returned
        /// request, and returning null stops the load. The request handler may rewrite a redirect
        /// target and may cancel any request.
        /// </summary>
        private NSUrlRequest OnSendRequest(WebView sender, NSObject identifier, NSUrlRequest request, NSUrlResponse redirectResponse, WebDataSource dataSource)
        {
            CefUtility.WriteLine($"CefBrowser.OnSendRequest({FrameIdent(dataSource.WebFrame)}, {request.Url})");

            // Notify requestHandler about request init
            if (client.RequestHandler != null)
            {
                CefFrame frame = CefFrame.FromNativeOrNull(dataSource.WebFrame, this);
                using (var cefrequest = CefRequest.FromNative(request, frame))
                {
                    CefRequestCallback callback = null;
                    // A non-null redirect response marks this send as a redirect, so the handler
                    // can change the target URL through the ref argument.
                    if (redirectResponse != null)
                    {
                        var oldUrl = (string)request.Url?.AbsoluteString?.ToString();
                        var newUrl = (string)oldUrl.Clone();
                        client.RequestHandler.HandleResourceRedirect(this, frame, cefrequest, ref newUrl);
                        if (newUrl != oldUrl)
                        {
                            if (newUrl != null)
                            {
                                var url = new NSUrl(newUrl);
                                if (url != null)
                                {
                                    var mutableRequest = (NSMutableUrlRequest)request.MutableCopy();
                                    mutableRequest.Url = url;
                                    request = mutableRequest;
                                }
                            }
                            else
                            {
                                request = null;
                            }
                        }
                    }

                    // Consulted even after a redirect rewrite; a Cancel result drops whatever
                    // request was built above.
                    if (client.RequestHandler.HandleBeforeResourceLoad(this, frame, cefrequest, callback) == CefReturnValue.Cancel)
                        request = null;
                }
            }
            // Surviving requests are stored as mutable copies under the identifier, replacing the
            // one recorded at initial-request time, so later lookups see the final request.
            if (request != null)
            {
                if (!(request is NSMutableUrlRequest))
                    request = (NSMutableUrlRequest)request.MutableCopy();
                requestsByIdentifier[identifier] = request;
            }
            return request;
        }

        /// <summary>
        /// The response is recorded before the handler check, so completion events can still report
        /// it. If no request is recorded for the identifier, the handler is not called.
        /// </summary>
        private void OnReceivedResponse(object sender, WebResourceReceivedResponseEventArgs e)
        {
            CefUtility.WriteLine($"OnReceivedResponse({e.Identifier}, {Url(e.DataSource.WebFrame)})");

            responsesByIdentifier[e.Identifier] = e.ResponseReceived;

            if (client.RequestHandler != null)
            {
                CefFrame frame = CefFrame.FromNativeOrNull(e.DataSource.WebFrame, this);
                NSUrlRequest req;
                if (!requestsByIdentifier.TryGetValue(e.Identifier, out req))
                {
                    return;
                }
                using (var request = CefRequest.FromNative(req, frame))
                using (var response = CefResponse.FromNative(e.ResponseReceived as NSHttpUrlResponse))
                {
                    client.RequestHandler.HandleResourceResponse(this, frame, request, response);
                }
            }
        }

        /// <summary>
        /// Reports the load with status Failed and the response's expected length, or -1 when no
        /// response was recorded. Both tracked entries are removed afterwards whether or not a
        /// handler exists, so finished loads leave nothing behind.
        /// </summary>
        private void OnFailedLoading(object sender, WebResourceErrorEventArgs e)
        {
            CefUtility.WriteLine($"OnFailedLoading({e.Identifier})");

            if (client.RequestHandler != null)
            {
                NSUrlRequest req;
                requestsByIdentifier.TryGetValue(e.Identifier, out req);
                NSUrlResponse response;
                responsesByIdentifier.TryGetValue(e.Identifier, out response);

                CefFrame frame = CefFrame.FromNativeOrNull(e.DataSource.WebFrame, this);
                using (var request = CefRequest.FromNative(req, frame))
                using (var res = CefResponse.FromNative(response as NSHttpUrlResponse))
                {
                    client.RequestHandler.HandleResourceLoadComplete(this, frame, request, res, CefUrlRequestStatus.Failed, response?.ExpectedContentLength ?? -1);
                }
            }

            responsesByIdentifier.Remove(e.Identifier);
            bool success = requestsByIdentifier.Remove(e.Identifier);
        }

        /// <summary>
        /// Same flow as OnFailedLoading but with status Success; the view's own finished-loading
        /// processing runs first, before the request handler is told.
        /// </summary>
        private void OnFinishedLoading(object sender, WebResourceCompletedEventArgs e)
        {
            CefUtility.WriteLine($"OnFinishedLoading({e.Identifier})");

            webView.OnFinishedLoadingInternal(e);

            if (client.RequestHandler != null)
            {
                NSUrlRequest req;
                requestsByIdentifier.TryGetValue(e.Identifier, out req);
                NSUrlResponse response;
                responsesByIdentifier.TryGetValue(e.Identifier, out response);

                CefFrame frame = CefFrame.FromNativeOrNull(e.DataSource.WebFrame, this);
                using (var request = CefRequest.FromNative(req, frame))
                using (var res = CefResponse.FromNative(response as NSHttpUrlResponse))
                {
                    client.RequestHandler.HandleResourceLoadComplete(this, frame, request, res, CefUrlRequestStatus.Success, response?.ExpectedContentLength ?? -1);
                }
            }

            responsesByIdentifier.Remove(e.Identifier);
            bool success = requestsByIdentifier.Remove(e.Identifier);
        }

        #endregion

        #region Policy Delegate Implementation

        /// <summary>
        /// Adapter that forwards WebKit policy callbacks into the owning browser, holding a
        /// reference to it until disposed.
        /// </summary>
        class PolicyDelegate : WebPolicyDelegate
        {
            CefBrowser browser;

            public PolicyDelegate(CefBrowser browser)
            {
                this.browser = browser;
            }

            #region Event handlers

            public override void DecidePolicyForNavigation(
                WebView webView, NSDictionary actionInformation,
                NSUrlRequest request, WebFrame frame, NSObject decisionToken)
            {
                browser.DecidePolicyForNavigation(webView, new WebNavigationPolicyEventArgs(actionInformation, request, frame, decisionToken));
            }

            public override void DecidePolicyForNewWindow(
                WebView webView, NSDictionary actionInformation,
                NSUrlRequest request, string newFrameName, NSObject decisionToken)
            {
                browser.DecidePolicyForNewWindow(webView, new WebNewWindowPolicyEventArgs(actionInformation, request, newFrameName, decisionToken));
            }

            /// <summary>
            /// WebKit asks whether the delegate implements a selector before calling it; answering
            /// true for the two policy selectors makes it call the overrides above instead of
            /// applying its default policy.
            /// </summary>
            public override bool RespondsToSelector(Selector sel)
            {
                // Handle `nil` policies - delegation of policy decisionmaking to the C# event handlers.
                switch (sel.Name)
                {
                    case "webView:decidePolicyForNewWindowAction:request:newFrameName:decisionListener:":
                    case "webView:decidePolicyForNavigationAction:request:frame:decisionListener:":
                        return true;

                    default:
                        return base.RespondsToSelector(sel);
                }
            }

            /// <summary>
            /// Disposing releases the reference to the browser.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    browser = null;
                }
                base.Dispose(disposing);
            }

            #endregion
        }

        #endregion

        #region Decide policies

        /// <summary>
        /// Each navigation ends with exactly one of DecideIgnore or DecideUse on the token.
        /// Cancellation is checked in order: the editable-view link rule, then the render process
        /// handler, then the client's request handler; once one cancels, the later ones are not
        /// asked.
        /// </summary>
        private void DecidePolicyForNavigation(object sender, WebNavigationPolicyEventArgs e)
        {
            var frame = CefFrame.FromNative(e.Frame, this);
            using (var request = new CefRequest(e.Request))
            {
                var wnt = CefUtility.GetNavigationType(e);
                request.TransitionType = CefUtility.ToCefTransitionType(wnt);

                var originalURL = e.ActionInformation["WebActionOriginalURLKey"] as NSUrl;
                var isRedirect = originalURL != e.Request?.Url;
                // Keeps only the upper 16 bits of the modifier flags, the device-independent
                // modifier keys, dropping the lower device-specific bits before comparing with
                // ShiftKeyMask.
                var mask = 0xFFFF0000UL;
                AppKit.NSEventModifierMask modifiers = (AppKit.NSEventModifierMask)((long)mask & (long)(((e.ActionInformation["WebActionModifierFlagsKey"] as NSNumber)?.UInt64Value ?? 0)));
                var cancel = false;
                // In an editable view a clicked link is ignored unless Shift alone is held: Shift
                // with only low device bits set masks down to ShiftKeyMask and is followed, while
                // Shift plus Command yields a different value and is cancelled.
                cancel |= webView.Editable &&
                            wnt == WebNavigationType.LinkClicked &&
                            modifiers != AppKit.NSEventModifierMask.ShiftKeyMask;

                var renderer = GetRenderProcessHandler();
                if (!cancel && renderer != null)
                {
                    cancel |= renderer.onBeforeNavigation(this, frame, request, CefUtility.GetCefNavigationType(e), isRedirect);
                }

                if (!cancel && client.RequestHandler != null)
                {
                    cancel |= client.RequestHandler.HandleBeforeBrowse(this, frame, request, wnt == WebNavigationType.LinkClicked, isRedirect);
                }

                if (cancel)
                    WebPolicyDelegate.DecideIgnore(e.DecisionToken);
                else
                    WebPolicyDelegate.DecideUse(e.DecisionToken);
            }
        }

        /// <summary>
        /// New windows are allowed unless the life-span handler's HandleBeforePopup returns true;
        /// with no handler they are always allowed.
        /// </summary>
        private void DecidePolicyForNewWindow(WebView webView, WebNewWindowPolicyEventArgs e)
        {
            var cancel = false;

            if (!cancel && client.LifeSpanHandler != null)
            {
                cancel |= client.LifeSpanHandler.HandleBeforePopup(this, e);
            }

            if (cancel)
                WebPolicyDelegate.DecideIgnore(e.DecisionToken);
            else
                WebPolicyDelegate.DecideUse(e.DecisionToken);
        }
        #endregion

        #region View event handlers

        /// <summary>
        /// Forwards to the CefFrame registered under the frame's handle; frames missing from the
        /// dictionary are ignored.
        /// </summary>
        private void WebViewClearedWindowObject(object sender, WebFrameScriptFrameEventArgs e)
        {
            CefUtility.WriteLine($"CefBrowser.WebViewClearedWindowObject({Url(e.ForFrame)})");

            long handle = (long)e.ForFrame.Handle;
            CefFrame frame;
            if (frames.TryGetValue(handle, out frame))
                frame.WebViewClearedWindowObject(sender, e);
        }

        /// <summary>
        /// A new JavaScript context is handled like a cleared window object, passing the frame's
        /// window object, so both events take the same path into CefFrame.
        /// </summary>
        internal void WebViewDidCreateJavaScriptContext(object sender, WebFrameJavaScriptContextEventArgs e)
        {
            WebViewClearedWindowObject(sender, new WebFrameScriptFrameEventArgs(e.Frame.WindowObject, e.Frame));
        }

        private void WebViewStartedProvisionalLoad(object sender, WebFrameEventArgs e)
        {
            CefUtility.WriteLine($"CefBrowser.WebViewStartedProvisionalLoad({Url(e.ForFrame)})");

            long handle = (long)e.ForFrame.Handle;
            CefFrame frame;
            if (frames.TryGetValue(handle, out frame))
                frame.WebViewStartedProvisionalLoad(sender, e);
        }

        /// <summary>
        /// Load start is reported at commit time, not when the provisional load begins, and always
        /// with transition type Explicit.
        /// </summary>
        private void WebViewCommitedLoad(object sender, WebFrameEventArgs e)
        {
            CefUtility.WriteLine($"CefBrowser.WebViewCommitedLoad({Url(e.ForFrame)})");

            webView.OnCommittedLoadInternal(e);

            if (client.LoadHandler != null)
                client.LoadHandler.HandleLoadStart(this, webView, e.ForFrame, CefTransitionType.Explicit);
        }

        /// <summary>
        /// The view's own handling runs first, then visited-link state is set up for the frame, and
        /// the client's load handler is told last.
        /// </summary>
        internal void WebViewFinishedLoad(object sender, WebFrameEventArgs e)
        {
            CefUtility.WriteLine($"# CefBrowser.WebViewFinishedLoad({FrameIdent(e.ForFrame)},{Url(e.ForFrame)})");

            webView.OnFinishedLoadInternal(e);

            CefVisitedLinks.Instance.Setup(this, CefFrame.FromNative(e.ForFrame, this), 1, true);

            if (client.LoadHandler != null)
                client.LoadHandler.HandleLoadEnd(this, webView, e.ForFrame);
        }

        /// <summary>
        /// A failed load is reported as an error and then also as a load end, so the handler gets a
        /// load end for successful and failed loads alike.
        /// </summary>
        private void WebViewFailedLoadWithError(object sender, WebFrameErrorEventArgs e)
        {
            CefUtility.WriteLine($"# CefBrowser.WebViewFailedLoadWithError({FrameIdent(e.ForFrame)}, {Url(e.ForFrame)})");

            if (client.LoadHandler != null)
                client.LoadHandler.HandleLoadError(this, webView, e.ForFrame, (int)e.Error.Code);

            if (client.LoadHandler != null)
                client.LoadHandler.HandleLoadEnd(this, webView, e.ForFrame);
        }

        /// <summary>
        /// The entry is removed before the frame is disposed, so later events with the same handle
        /// find nothing and are ignored.
        /// </summary>
        private void WebViewWillCloseFrame(object sender, WebFrameEventArgs e)
        {
            CefUtility.WriteLine($"# CefBrowser.WebViewWillCloseFrame({FrameIdent(e.ForFrame)}, Url({Url(e.ForFrame)})");

            CefFrame frame;
            var handle = (long)e.ForFrame.Handle;
            if (frames.TryGetValue(handle, out frame))
            {
                frames.Remove(handle);
                frame.Dispose();
            }
        }

        /// <summary>
        /// Title changes go only to the display handler; without one they are dropped.
        /// </summary>
        private void WebViewReceivedTitle(object sender, WebFrameTitleEventArgs e)
        {
            if (client.DisplayHandler != null)
                client.DisplayHandler.onTitleChange(this, e.Title);
        }

        /// <summary>
        /// With no context menu handler WebKit's default items are used unchanged. Otherwise the
        /// handler fills an empty model and only that model's items are shown, so the defaults are
        /// not carried over.
        /// </summary>
        internal NSMenuItem[] WebViewUIGetContextMenuItems(WebView sender, NSDictionary forElement, NSMenuItem[] defaultMenuItems)
        {
            var contextMenuHandler = client.ContextMenuHandler;

            if (contextMenuHandler == null) return defaultMenuItems;

            var model = new CefMenuModel();
            var frame = CefFrame.FromNative((WebFrame)forElement[(NSString)"WebElementFrame"], this);
            var parameters = new CefContextMenuParams(sender, frame, forElement);
            contextMenuHandler.OnBeforeContextMenuInternal(this, frame, parameters, model);
            return CefUtility.ToNSMenuItems(model);
        }

        #endregion

        #region Client handlers

        /// <summary>
        /// Creates one handler per browser by instantiating the runtime type of the application's
        /// registered render process handler through its parameterless constructor, which that type
        /// therefore needs. Later calls return the same instance until Dispose releases it.
        /// </summary>
        internal CefRenderProcessHandler GetRenderProcessHandler()
        {
            if (renderProcessHandler == null)
            {
                Type handlerType = CefApp.Instance.RenderProcessHandler.GetType();
                renderProcessHandler = (CefRenderProcessHandler)Activator.CreateInstance(handlerType);
            }

            return renderProcessHandler;
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Logging helper printing a frame's native handle, the same value used as its frame
        /// identifier.
        /// </summary>
        private static string FrameIdent(WebFrame f)
        {
            return ((long)f.Handle).ToString();
        }

        /// <summary>
        /// Logging helper returning the frame's current request URL, or an empty string when the
        /// frame or any step of that chain is null.
        /// </summary>
        private static string Url(WebFrame f)
        {
            return (f == null ? null : f.DataSource?.Request?.Url?.AbsoluteString) ?? "";
        }

        private bool disposedValue = false;
        /// <summary>
        /// Runs teardown once; disposedValue makes later calls no-ops. Loading is stopped and
        /// handlers detached before the view is released, then the render handler and references
        /// are dropped and every remaining frame is disposed and removed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    StopLoad();
                    UnregisterWebViewEventHandlers();
                    DisposeWebViewIfNotInSWFHierarchy();
                    webView = null;

                    renderProcessHandler?.Dispose();
                    renderProcessHandler = null;
                    client = null;
                    host = null;
                    windowInfo = null;
                    settings = null;
                    requestContext = null;
                    foreach (var kvp in frames) kvp.Value.Dispose();
                    frames.Clear();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// The view is disposed only when IsContainedBySwfControl reports false; otherwise it is
        /// left undisposed here. Exceptions are written to the console rather than escaping
        /// Dispose.
        /// </summary>
        private void DisposeWebViewIfNotInSWFHierarchy()
        {
            try
            {
                if (webView != null && !webView.IsContainedBySwfControl())
                    webView.Dispose();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Public teardown entry; calls after the first do nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }

    /// <summary>
    /// UI delegate that asks the owning browser for context menu items; after disposal it has no
    /// browser and falls back to the defaults.
    /// </summary>
    class CefWebViewUIDelegate : WebUIDelegate
    {
        CefBrowser browser;

        public CefWebViewUIDelegate(CefBrowser browser)
        {
            this.browser = browser;
        }

        public override NSMenuItem[] UIGetContextMenuItems(WebView sender, NSDictionary forElement, NSMenuItem[] defaultMenuItems)
        {
            // A null browser or null result falls back to the default items, or to an empty array
            // when WebKit passed none, so null is never returned.
            var items = browser?.WebViewUIGetContextMenuItems(sender, forElement, defaultMenuItems);
            items ??= defaultMenuItems ?? Array.Empty<NSMenuItem>();
            return items;
        }

        /// <summary>
        /// Dropping the browser reference makes later UI callbacks fall back to the default menu
        /// items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                browser = null;
            }
            base.Dispose(disposing);
        }
    }
}
