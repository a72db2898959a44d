/*
 * Declares focus callbacks that by default ignore focus events and permit focus changes.
 */
namespace Xilium.CefGlue
{
    public class CefFocusHandler
    {
        protected virtual void OnGotFocus(CefBrowser browser) { }

        protected virtual bool OnSetFocus(CefBrowser browser, CefFocusSource source) => true;  // return allow

        protected virtual void OnTakeFocus(CefBrowser browser, bool next) { }


        /// <summary>
        /// Library entry point for gained focus; it unwraps the frame to its browser before calling
        /// the override.
        /// </summary>
        internal virtual void HandleGotFocus(CefFrame frame)
        {
            OnGotFocus(frame.Browser);
        }
    }
}
