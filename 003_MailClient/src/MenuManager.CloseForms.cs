/*
 * Closes the open forms in reverse Application.OpenForms order by sending each one WM_CLOSE. It
 * returns false as soon as a form still has its handle, meaning it refused to close.
 * NSApp_ShouldTerminate cancels termination on false.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Mac;
using AppKit;
using Foundation;
using MailClient.Common.UI.Forms;

namespace MailClient
{
    public partial class MenuManager
    {
        private bool CloseAllForms()
        {
            // The forms are copied first, because a closing form drops out of OpenForms during the
            // loop.
            var openForms = new ArrayList(Application.OpenForms);
            openForms.Reverse();
            foreach (Form fm in openForms)
            {
                var form = fm as Control;
                var th = form as ThemeForm;
                if (th != null)
                {
                    th.CloseReason = CloseReason.TaskManagerClosing;
                }
                WinApi.Win32.SendMessage(form.Handle, (int)Native.Msgs.WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
                if (form.IsHandleCreated)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
