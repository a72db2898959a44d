/*
 * Declares key-event callbacks that by default report nothing as handled and nothing as a
 * shortcut.
 */
using System;

namespace Xilium.CefGlue
{
    public abstract class CefKeyboardHandler
    {
        /// <summary>
        /// An out parameter must be assigned on every path, so the default clears the shortcut flag
        /// as well as returning false.
        /// </summary>
        protected virtual bool OnPreKeyEvent(CefBrowser browser, CefKeyEvent keyEvent, IntPtr os_event, out bool isKeyboardShortcut)
        {
            isKeyboardShortcut = false;
            return false;
        }

        protected virtual bool OnKeyEvent(CefBrowser browser, CefKeyEvent keyEvent, IntPtr osEvent) => false;
    }
}
