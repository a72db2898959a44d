/*
 * Ties one main form to the tray icon. It registers itself on construction, watches the form's
 * resize and activation, and keeps a hidden flag that the tray icon reads when deciding its
 * visibility.
 */
using System;
using MailClient.Common.UI;
using System.Windows.Forms;
using TrayInfo = MailClient.UI.Notifications.TrayIconShowInfo;
using MailClient.UI.Forms;
using MailClient.UI.Notifications;

namespace MailClient.UI
{
    public class GUITrayIconAdapter : IDisposable
    {
        readonly formMain mainForm;
        readonly GUITrayIcon trayIcon;

        bool mainFormHidden = false;
        public bool MainFormHidden
        {
            get => mainFormHidden;
            private set
            {
                // A change triggers UpdateNotifyIcon, so the tray icon's visibility is recomputed
                // from all registered adapters together.
                if (mainFormHidden != value)
                {
                    mainFormHidden = value;
                    trayIcon.UpdateNotifyIcon();
                }
            }
        }


        public GUITrayIconAdapter(formMain mainForm, GUITrayIcon trayIcon)
        {
            this.mainForm = mainForm;
            this.trayIcon = trayIcon;
            // Registration comes first so any refresh caused later already counts this adapter.
            trayIcon.RegisterAdapter(this);
            this.mainForm.Resize += mainForm_Resize;
            this.mainForm.Activated += mainForm_Activated;
            this.mainForm.MainFormClosing += mainForm_MainFormClosing;
            checkMinimizeToTray();
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            // Removes this adapter from the tray icon's list, so its hidden flag no longer affects
            // the icon's visibility.
            trayIcon.UnregisterAdapter(this);
        }

        #endregion

        #region private methods

        private void mainForm_Activated(object sender, EventArgs e)
        {
            // Activation while minimized does not count as shown; any other activation clears the
            // hidden flag.
            if (mainForm.WindowState != FormWindowState.Minimized)
            {
                MainFormHidden = false;
            }
        }
        private void mainForm_Resize(object sender, EventArgs e)
        {
            checkMinimizeToTray();
        }

        private void mainForm_MainFormClosing(object sender, MailClient.UI.Forms.formMain.MainFormClosingEventArgs e)
        {
        }

        #endregion

        private bool checkMinimizeToTray()
        {
            return false;
        }

        public void MinimizeToTray()
        {
        }
    }
}
