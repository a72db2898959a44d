/*
 * Declares display callbacks for title, address, status, console and tooltip changes, each with an
 * empty or false default. Library code reaches them through lower-case internal forwarders,
 * because the overridable versions are protected. A false result from the console and tooltip
 * hooks leaves that event unhandled.
 */
namespace Xilium.CefGlue
{
    public class CefDisplayHandler
    {
        protected virtual void OnTitleChange(CefBrowser browser, string title) { }

        protected virtual void OnAddressChange(CefBrowser browser, CefFrame frame, string url) { }

        protected virtual void OnStatusMessage(CefBrowser browser, string value) { }


        protected virtual bool OnConsoleMessage(CefBrowser browser, CefLogSeverity level, string message, string source, int line) => false;

        protected virtual bool OnTooltip(CefBrowser browser, string text) => false;


        /// <summary>
        /// These forwarders add no logic of their own; they pass their arguments and any bool
        /// result straight through.
        /// </summary>
        internal void onTitleChange(CefBrowser browser, string title) => OnTitleChange(browser, title);

        internal void onAddressChange(CefBrowser browser, CefFrame frame, string url) => OnAddressChange(browser, frame, url);

        internal void onStatusMessage(CefBrowser browser, string value) => OnStatusMessage(browser, value);


        internal bool onConsoleMessage(CefBrowser browser, CefLogSeverity level, string message, string source, int line) => OnConsoleMessage(browser, level, message, source, line);

        internal bool onTooltip(CefBrowser browser, string text) => OnTooltip(browser, text);
    }
}
