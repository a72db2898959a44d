/*
 * Owns the notification-area icon, its two-item context menu and a flash timer, and decides what
 * the icon shows. Two routes lead to UpdateNotifyIcon, which sets visibility, icon, tooltip and
 * flashing: callers assigning Notification, and registered GUITrayIconAdapter instances changing
 * their hidden state. The chosen info object is kept in the icon's Tag so the timer can alternate
 * between its icon and a blank one. Clicks and the Restore item bring the application forward, and
 * Exit runs the application shutdown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using TrayInfo = MailClient.UI.Notifications.TrayIconShowInfo;
using MailClient.Common.UI.Controls;
using System.Collections.Generic;
using MailClient.UI.Forms;
using System.Diagnostics.CodeAnalysis;

namespace MailClient.UI
{
    public sealed class GUITrayIcon : Component
    {
        /// <summary>
        /// Raised after a left single click or any double click on the icon, once the application
        /// has been activated.
        /// </summary>
        public event EventHandler NotifyIconClick;

        #region fields:  controls, menu, timer, info

        private NotifyIcon notifyIcon;
        private IContainer components;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem tsmi_Restore;
        private ToolStripMenuItem tsmi_Exit;
        /// <summary>
        /// True only while the Exit item's shutdown call is running; read through Exiting.
        /// </summary>
        private bool exit;
        private Timer timerFlash;
        private TrayInfo trayInfo;

        #endregion

        #region properties:  Notification

        public TrayInfo Notification
        {
            get => trayInfo;
            set
            {
                // Only a change by != triggers a refresh, so assigning the same object again does
                // not rebuild the icon.
                if (trayInfo != value)
                {
                    trayInfo = value;
                    UpdateNotifyIcon();
                }
            }
        }
        #endregion

        public bool Exiting => exit;
        private readonly List<GUITrayIconAdapter> adapters = new List<GUITrayIconAdapter>();

        public GUITrayIcon()
        {
            InitializeComponent();
            // Runs once the controls exist and before any adapter has registered, so the icon
            // starts hidden, with the application icon and the product name.
            UpdateNotifyIcon();
        }

        #region overrides:  Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The container owns the icon, the context menu and the timer, since each was
                // created with it in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        [MemberNotNull(nameof(components), nameof(notifyIcon), nameof(contextMenu), nameof(tsmi_Restore), nameof(tsmi_Exit), nameof(timerFlash))]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GUITrayIcon));
            notifyIcon = new NotifyIcon(components);
            contextMenu = new ContextMenuStripEx(components);
            tsmi_Restore = new ToolStripMenuItem();
            tsmi_Exit = new ToolStripMenuItem();
            timerFlash = new Timer(components);
            contextMenu.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.contextMenu;
            this.notifyIcon.DoubleClick += new EventHandler(notifyIcon_DoubleClick);
            this.notifyIcon.MouseClick += new MouseEventHandler(notifyIcon_MouseClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.tsmi_Restore,
            this.tsmi_Exit});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // tsmi_Restore
            // 
            this.tsmi_Restore.Name = "tsmi_Restore";
            resources.ApplyResources(this.tsmi_Restore, "tsmi_Restore");
            this.tsmi_Restore.Click += new EventHandler(tsmi_Restore_Click);
            // 
            // tsmi_Exit
            // 
            this.tsmi_Exit.Name = "tsmi_Exit";
            resources.ApplyResources(this.tsmi_Exit, "tsmi_Exit");
            this.tsmi_Exit.Click += new EventHandler(tsmi_Exit_Click);
            // 
            // timerFlash
            // 
            this.timerFlash.Interval = 500;
            this.timerFlash.Tick += new EventHandler(timerFlash_Tick);
            contextMenu.ResumeLayout(false);
        }

        #region event handlers:  tray icon (and menu items), timer, event invokes

        private void OnNotifyIconClick(EventArgs e)
        {
            NotifyIconClick?.Invoke(this, e);
        }
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the left button activates; right clicks are left to the attached context menu.
            if (e.Button == MouseButtons.Left)
            {
                UIUtils.ActivateApplication(true);
                OnNotifyIconClick(e);
            }
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            UIUtils.ActivateApplication(true);
            OnNotifyIconClick(e);
        }

        private void tsmi_Exit_Click(object sender, EventArgs e)
        {
            // The flag is set around SafeExit so code reached during shutdown sees Exiting as
            // true; it is cleared again if SafeExit returns.
            exit = true;
            UIUtils.SafeExit();
            exit = false;
        }

        private void tsmi_Restore_Click(object sender, EventArgs e)
        {
            UIUtils.ActivateApplication(true);
        }
        #endregion

        public void UpdateNotifyIcon()
        {
            if (notifyIcon != null)
            {
                try
                {
                    // Visible when the info asks for it or when at least one registered adapter
                    // reports its main form hidden, so a hidden window leaves a way back.
                    notifyIcon.Visible = (trayInfo != null && trayInfo.ShowIcon) || adapters.Where(a => a.MainFormHidden).Count() > 0;
                    if (trayInfo != null && trayInfo.ShowIcon)
                    {
                        timerFlash.Enabled = trayInfo.IconFlashing;
                        notifyIcon.Icon = trayInfo.Icon;
                        // A null tooltip falls back to the product name.
                        notifyIcon.Text = trayInfo.Text ?? Application.ProductName;
                        // The timer reads the info back from Tag, so Tag is set in the same branch
                        // that may enable flashing.
                        notifyIcon.Tag = trayInfo;
                    }
                    else
                    {
                        timerFlash.Enabled = false;
                        notifyIcon.Icon = BrandingUtils.ApplicationIcon;
                        notifyIcon.Text = Application.ProductName;
                        notifyIcon.Tag = null;
                    }
                }
                catch (NullReferenceException)
                {
                    // The exception stops the debugger when one is attached and is otherwise
                    // swallowed, which can leave the icon partly updated.
                    if (System.Diagnostics.Debugger.IsAttached) { System.Diagnostics.Debugger.Break(); }
                }
            }
        }

        private void timerFlash_Tick(object sender, EventArgs e)
        {
            TrayInfo ti = notifyIcon.Tag as TrayInfo;
            // Each 500 ms tick swaps the icon: when it shows the info icon it becomes blank, and
            // on the next tick the info icon returns; a missing info always yields blank.
            if (ti != null && notifyIcon.Icon != ti.Icon)
            {
                notifyIcon.Icon = ti.Icon;
            }
            else
            {
                notifyIcon.Icon = MailClient.Properties.Resources.icon_blank;
            }
        }

        internal void RegisterAdapter(GUITrayIconAdapter adapter)
        {
            adapters.Add(adapter);
        }
        internal void UnregisterAdapter(GUITrayIconAdapter adapter)
        {
            adapters.Remove(adapter);
        }
    }
}
