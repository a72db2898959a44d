/*
 * Defines the per-browser client base class. Each handler kind has a protected virtual getter that
 * returns null unless a subclass overrides it. A matching internal property forwards to that
 * getter, so library code can read handlers without reaching the protected members. Incoming
 * process messages enter through HandleProcessMessageReceived, which logs each message and then
 * hands it to the overridable callback.
 */
namespace Xilium.CefGlue
{
    public abstract class CefClient
    {
        protected virtual CefContextMenuHandler GetContextMenuHandler() => null;

        protected virtual CefDialogHandler GetDialogHandler() => null;

        protected virtual CefDisplayHandler GetDisplayHandler() => null;

        protected virtual CefDownloadHandler GetDownloadHandler() => null;

        protected virtual CefDragHandler GetDragHandler() => null;

        protected virtual CefFindHandler GetFindHandler() => null;

        protected virtual CefFocusHandler GetFocusHandler() => null;

        protected virtual CefJSDialogHandler GetJSDialogHandler() => null;

        protected virtual CefKeyboardHandler GetKeyboardHandler() => null;

        protected virtual CefLifeSpanHandler GetLifeSpanHandler() => null;

        protected virtual CefLoadHandler GetLoadHandler() => null;

        protected virtual CefRenderHandler GetRenderHandler() => null;

        protected virtual CefRequestHandler GetRequestHandler() => null;

        protected virtual CefSpellCheckHandler GetSpellCheckHandler() => null;

        /// <summary>
        /// By default the message is reported as not handled.
        /// </summary>
        protected virtual bool OnProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message) => false;

        protected virtual CefTouchActionHandler GetTouchActionHandler() => null;


        /// <summary>
        /// These properties call their getter on every read and cache nothing; a null result means
        /// the client supplies no handler of that kind.
        /// </summary>
        internal CefContextMenuHandler ContextMenuHandler => GetContextMenuHandler();

        internal CefDialogHandler DialogHandler => GetDialogHandler();

        internal CefDisplayHandler DisplayHandler => GetDisplayHandler();

        internal CefDownloadHandler DownloadHandler => GetDownloadHandler();

        internal CefDragHandler CefDragHandler => GetDragHandler();

        internal CefFindHandler CefFindHandler => GetFindHandler();

        internal CefFocusHandler CefFocusHandler => GetFocusHandler();

        internal CefJSDialogHandler CefJSDialogHandler => GetJSDialogHandler();

        internal CefKeyboardHandler KeyboardHandler => GetKeyboardHandler();

        internal CefLifeSpanHandler LifeSpanHandler => GetLifeSpanHandler();

        internal CefLoadHandler LoadHandler => GetLoadHandler();

        internal CefRenderHandler RenderHandler => GetRenderHandler();

        internal CefRequestHandler RequestHandler => GetRequestHandler();

        /// <summary>
        /// The log line is written before dispatch, so it appears even when the override throws;
        /// the bool the override returns is not passed back to the caller.
        /// </summary>
        internal void HandleProcessMessageReceived(CefBrowser browser, CefProcessId sourceProcess, CefProcessMessage message)
        {
            CefUtility.WriteLine("CefClient.OnProcessMessageReceived(" + CefUtility.ToString(message) + ")");
            this.OnProcessMessageReceived(browser, sourceProcess, message);
        }
    }
}
