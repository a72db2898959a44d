/*
 * Declares the context-menu callbacks, which default to no change and no handled command.
 */
namespace Xilium.CefGlue
{
    public abstract class CefContextMenuHandler
    {
        protected virtual void OnBeforeContextMenu(CefBrowser browser, CefFrame frame, CefContextMenuParams state, CefMenuModel model) { }

        protected virtual bool OnContextMenuCommand(CefBrowser browser, CefFrame frame, CefContextMenuParams state, int commandId, CefEventFlags eventFlags) => false;

        protected virtual void OnContextMenuDismissed(CefBrowser browser, CefFrame frame) { }


        /// <summary>
        /// Internal entry point that library code calls; it only forwards to the protected
        /// override, and being virtual lets a derived type add steps around that call.
        /// </summary>
        internal virtual void OnBeforeContextMenuInternal(CefBrowser browser, CefFrame frame, CefContextMenuParams state, CefMenuModel model)
        {
            OnBeforeContextMenu(browser, frame, state, model);
        }
    }
}
