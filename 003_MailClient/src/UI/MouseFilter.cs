/*
 * Message filter that passes every message on, plus a helper that sends a mouse-wheel message to
 * an embedded Chromium browser control.
 */
using Xilium.CefGlue.WindowsForms;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using Xilium.CefGlue;
using MailClient.Common.UI.Controls.CefWebBrowserEx;

namespace MailClient.UI
{
    internal class MouseFilter : IMessageFilter
    {
        #region Implementation of IMessageFilter

        /// <summary>
        /// Returning false lets each message reach its target unchanged.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            return false;
        }

        private bool ScrollCefWebBrowser(CefWebBrowserEx control, Message m)
        {
            // Nothing is sent when there is no browser, or when Ctrl alone is held, so such wheel
            // input stays with the normal handling.
            if (control.Browser != null && Control.ModifierKeys != Keys.Control)
            {
                if (System.Environment.OSVersion.Version.Major < 10)
                {
                    if (control.NativeBrowserWindowHandle != System.IntPtr.Zero)
                    {
                        // Before Windows 10 the raw message is reposted to the browser's native
                        // window; true is returned even when that handle is zero.
                        WinApi.Win32.PostMessage(control.NativeBrowserWindowHandle, m.Msg, m.WParam, m.LParam);
                    }
                    return true;
                }
                else
                {
                    Point offset = control.PointToScreen(new Point(0, 0));

                    // LParam holds screen coordinates, and subtracting the control's screen origin
                    // gives client coordinates: screen (500, 300) with origin (400, 200) gives
                    // (100, 100).
                    int x = CommonUIUtils.SignedLoWord(m.LParam) - offset.X;
                    int y = CommonUIUtils.SignedHiWord(m.LParam) - offset.Y;
                    if (System.Environment.OSVersion.Version.Major < 10)
                    {
                        x = (int)(x / ScaleUtils.OSScaleFactor.Width);
                        y = (int)(y / ScaleUtils.OSScaleFactor.Width);
                    }

                    using (var host = control.Browser.GetHost())
                    {
                        // The signed high word of WParam is the wheel delta, sent as vertical
                        // scroll with no horizontal part.
                        host.SendMouseWheelEvent(new CefMouseEvent(x, y, CefEventFlags.None), 0, CommonUIUtils.SignedHiWord(m.WParam));
                    }

                    return true;
                }
            }

            return false;
        }

        #endregion

    }
}
