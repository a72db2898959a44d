/*
 * Declares abstract JavaScript-dialog callbacks that every subclass must implement.
 */
namespace Xilium.CefGlue
{
    public abstract class CefJSDialogHandler
    {
        protected abstract bool OnJSDialog(CefBrowser browser, string originUrl, string acceptLang, CefJSDialogType dialogType, string message_text, string default_prompt_text, CefJSDialogCallback callback, out bool suppress_message);

        protected abstract bool OnBeforeUnloadDialog(CefBrowser browser, string messageText, bool isReload, CefJSDialogCallback callback);

        protected abstract void OnResetDialogState(CefBrowser browser);

        protected abstract void OnDialogClosed(CefBrowser browser);
    }
}
