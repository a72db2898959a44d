/*
 * Implements a borderless, topmost notification popup that fades in, stays for a timeout, fades
 * out, and lets the user page through a list of queued notifications. One WinForms timer drives
 * the state machine. In Appearing and Disappearing it ticks every TIMER_INTERVAL ms and steps
 * Opacity by alphaIncrement; in Visible it waits timeToStay and then starts the fade-out;
 * setFormHidden ends the cycle. The header, body, shadow, icon and borders are pre-rendered into
 * backgroundBitmap, which is rebuilt lazily when updateBitmapPending is set; title, content and
 * the close and settings buttons are painted over it. doLayout computes the rectangles that
 * painting, the bitmap and performMouseClick all share, so layout has to run before the bitmap or
 * hit-testing gives useful results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.ImageList;
using MailClient.Common.UI.Themes;
using MailClient.UI.Notifications;
using MailClient.Utils;
using ImageList = MailClient.Common.UI.ImageList.ImageList;
using Timer = System.Windows.Forms.Timer;
using Win32 = WinApi.Win32;

namespace MailClient.UI.Forms.NotificationForms
{
    public abstract class FormGenericNotification : LayeredBaseForm
    {
        #region Fields

        /// <summary>
        /// Last size seen by OnResize; a resize counts only when Size differs from it, and
        /// FormResize receives it as the previous size.
        /// </summary>
        private Size oldSize = Size.Empty;

        /// <summary>
        /// Fade tick length in ms; the fade step per tick is this value divided by timeToShow or
        /// timeToHide.
        /// </summary>
        protected const int TIMER_INTERVAL = 25;
        /// <summary>
        /// Width of the shadow border in pixels. When the shadow is visible, the background bitmap
        /// is larger than the form by twice this value in each dimension, and drawing is offset by
        /// this value.
        /// </summary>
        private const int SHADOW_SIZE = 9;
        private const int SHADOW_OFFSET = 0;

        /// <summary>
        /// Unscaled header height. It is scaled per DPI wherever it is used, so at 150% a value of
        /// 40 becomes 60 pixels.
        /// </summary>
        private int headerHeight = 40;
        private string content = "";
        private string title = "";

        /// <summary>
        /// When true, changing Content or showing the form grows the window to fit the measured
        /// text. It never shrinks the window.
        /// </summary>
        private bool autoHeight = true;

        private bool handCursorOverText;

        private Image image;
        private Image invertedImage;
        private ImageList imageList;
        private Image bigImage;

        private Padding defaultPadding = Padding.Empty;

        /// <summary>
        /// Set by setAutoHeight while it changes Height and Top. OnResize then skips the
        /// intermediate layout and layered-background refresh, because setAutoHeight refreshes once
        /// itself.
        /// </summary>
        private bool suspendLayout;
        /// <summary>
        /// Marks backgroundBitmap as stale. It is cleared only when updateBackgroundBitmap actually
        /// builds a bitmap, so a rebuild that bails out early is retried on the next background
        /// paint.
        /// </summary>
        private bool updateBitmapPending;
        /// <summary>
        /// While true, RemoveNotification ignores requests, so callers can keep the list stable
        /// during an operation.
        /// </summary>
        private bool notificationRemoveSuppressed = false;

        /// <summary>
        /// Queue of notifications shown by this popup. Grouped notifications are flattened into it,
        /// and currentNotificationIndex points into it.
        /// </summary>
        protected List<Notification> notifications = new List<Notification>();
        protected readonly Size maxImageSize = new Size(32, 32);
        protected int timeToStay = 6000; //in milliseconds
        protected int timeToHide = 500; //in milliseconds
        protected int timeToShow = 500; //in milliseconds
        /// <summary>
        /// Index of the displayed notification, or -1 when there is none. CurrentNotification
        /// returns null for any value outside the list.
        /// </summary>
        protected int currentNotificationIndex = -1;
        /// <summary>
        /// When true, hovering the popup cancels a fade-out, and the stay timer will not hide the
        /// popup while the mouse is over it.
        /// </summary>
        protected bool reShowOnMouseOver = true;

        /// <summary>
        /// Opacity change applied per timer tick. It is positive while appearing, negative while
        /// disappearing, and zero while the timer only counts down timeToStay.
        /// </summary>
        protected float alphaIncrement;
        /// <summary>
        /// Set when the mouse enters and cleared only when it really leaves the client area. It
        /// controls whether the buttons are drawn and whether the title is narrowed to make room
        /// for them.
        /// </summary>
        protected bool mouseOver;
        protected bool mouseOverClose;
        protected bool mouseOverSettings;
        protected bool mouseOverImage;
        private bool loaded;

        private Image closeImage;
        private Image closeImageOver;
        private Image settingsImage;
        private Image settingsImageOver;

        /// <summary>
        /// Lets the header icon be drawn colour-inverted when both header gradient colours are
        /// dark.
        /// </summary>
        private bool allowImageInvert;

        protected Font headerFont;

        protected Timer timer;
        /// <summary>
        /// Current phase of the fade cycle: Hidden, Appearing, Visible or Disappearing. It is
        /// changed only by OnShown, Hide, the timer, setFormHidden and the close button.
        /// </summary>
        protected NotificationFormState state;

        protected bool autoHide = true;
        /// <summary>
        /// Hit and paint rectangles, in client coordinates, recomputed by doLayout on each layout
        /// and on each real resize.
        /// </summary>
        protected Rectangle closeRect = new Rectangle();
        protected Rectangle headerRect = new Rectangle();
        protected Rectangle imageRect = new Rectangle();
        protected Rectangle contentRect = new Rectangle();
        protected Rectangle settingsRect = new Rectangle();
        private ContextMenuStripEx contextMenuSettings;

        private System.ComponentModel.IContainer components;
        private bool disposed;
        private bool disposing;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Read-only view of the fade phase. Only the form's own show, hide and timer logic changes
        /// it.
        /// </summary>
        public NotificationFormState State
        {
            get
            {
                return state;
            }
        }

        public int TimeToShow
        {
            get
            {
                return timeToShow;
            }
            set
            {
                timeToShow = value;
            }
        }

        public int TimeToHide
        {
            get
            {
                return timeToHide;
            }
            set
            {
                timeToHide = value;
            }
        }

        public int TimeToStay
        {
            get
            {
                return timeToStay;
            }
            set
            {
                timeToStay = value;
            }
        }

        public bool ReShowOnMouseOver
        {
            get
            {
                return reShowOnMouseOver;
            }
            set
            {
                reShowOnMouseOver = value;
            }
        }

        /// <summary>
        /// Returns the notification at currentNotificationIndex, or null when the list is empty or
        /// the index is -1 or stale.
        /// </summary>
        public Notification CurrentNotification
        {
            get
            {
                if (currentNotificationIndex >= 0 && currentNotificationIndex < notifications.Count)
                {
                    return notifications[currentNotificationIndex];
                }
                return null;
            }
        }

        /// <summary>
        /// Setting the title also sets the window Text, so the window caption stays in step with
        /// the painted header.
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                Text = title = value;
            }
        }

        /// <summary>
        /// Growing the window happens only on an actual change of the text and only while
        /// AutoHeight is on. contentRect must already have been laid out, because setAutoHeight
        /// measures against its width.
        /// </summary>
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                if (content != value)
                {
                    content = value;
                    if (autoHeight)
                    {
                        setAutoHeight();
                    }
                }
            }
        }

        [DefaultValue(true)]
        public bool AutoHeight
        {
            get
            {
                return autoHeight;
            }
            set
            {
                autoHeight = value;
            }
        }

        /// <summary>
        /// Changing the icon only marks the background bitmap stale. The bitmap is rebuilt on the
        /// next background paint, and imageRect on the next layout.
        /// </summary>
        public Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                updateBitmapPending = true;
            }
        }

        /// <summary>
        /// Reading this property creates an empty list when none is set. After that, layout and
        /// painting take the image-list branch, which reserves a 16-pixel icon area even if the
        /// list is empty.
        /// </summary>
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageList ImageList
        {
            get
            {
                if (imageList == null)
                {
                    imageList = new ImageList();
                }
                return imageList;
            }
            set
            {
                imageList = value;
            }
        }

        /// <summary>
        /// A big image takes precedence over Image and ImageList in both layout and painting. It is
        /// drawn in the top-left corner and scaled to fit twice the header height wide by the
        /// header height minus 2 tall.
        /// </summary>
        public Image BigImage
        {
            get
            {
                return bigImage;
            }
            set
            {
                bigImage = value;
                updateBitmapPending = true;
            }
        }

        [DefaultValue(false)]
        public bool AllowImageInvert
        {
            get
            {
                return allowImageInvert;
            }
            set
            {
                allowImageInvert = value;
            }
        }

        [Browsable(false)]
        // ReSharper disable once ConvertToAutoPropertyWhenPossible
        protected int ImageHeight => ScaleUtils.Scale(this, headerHeight) - 8;

        public IEnumerable<Notification> Notifications
        {
            get
            {
                return notifications;
            }
        }

        public int NotificationsCount
        {
            get
            {
                return notifications.Count;
            }
        }

        [DefaultValue(false)]
        public bool HandCursorOverText
        {
            get
            {
                return handCursorOverText;
            }
            set
            {
                handCursorOverText = value;
            }
        }

        [DefaultValue(40)]
        public int HeaderHeight
        {
            get
            {
                return headerHeight;
            }
            set
            {
                headerHeight = value;
            }
        }

        // ReSharper disable once MemberCanBePrivate.Global
        public int CornerRadius => ThemeManager.Instance.GetActiveTheme(this).NotificationWindowUseRoundedCorners ?
            ScaleUtils.Scale(this, 6) : 0;

        [DefaultValue(false)]
        public bool PreviewMode { get; set; }

        /// <summary>
        /// Builds the timer and the settings menu inside components, so Dispose releases both. The
        /// starting Opacity of 0.05 matches the value OnShown uses when fading in from Hidden.
        /// </summary>
        [MemberNotNull(nameof(components), nameof(timer), nameof(contextMenuSettings))]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGenericNotification));
            timer = new System.Windows.Forms.Timer(components);
            contextMenuSettings = new ContextMenuStripEx(components);
            SuspendLayout();
            // 
            // timer
            // 
            timer.Tick += timer_OnTimer;
            // 
            // contextMenuSettings
            // 
            contextMenuSettings.Name = "contextMenuSettings";
            resources.ApplyResources(contextMenuSettings, "contextMenuSettings");
            contextMenuSettings.Closed += contextMenuSettings_Closed;
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.None;
            Name = "FormGenericNotification";
            Opacity = 0.05;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }

        /// <summary>
        /// Name shown in the settings menu's "don't show" item. Subclasses override it for their
        /// notification kind.
        /// </summary>
        protected virtual string NotificationDisplayName => "";

        /// <summary>
        /// Account tied to the current notification. When it is non-null, the settings menu gains a
        /// per-account customize item.
        /// </summary>
        public virtual IAccount CurrentNotificationAccount => null;

        /// <summary>
        /// While this is true, neither the timer nor OnMouseLeave starts the fade-out. By default
        /// it is true while the settings menu is open.
        /// </summary>
        protected virtual bool SuppressFadeout => contextMenuSettings.Visible;

        public virtual bool HideAfterAppDeactivated => false;

        /// <summary>
        /// Applies to areas around background bitmap, not around actual controls.
        /// </summary>
        [Browsable(true)]
        public new Padding Padding
        {
            // Returns the unscaled padding. The setter also pushes a DPI-scaled copy into the base
            // Padding.
            get
            {
                return defaultPadding;
            }
            set
            {
                defaultPadding = value;
                base.Padding = GetScaledPadding();
            }
        }

        public override Rectangle DisplayRectangle
        {
            // Client area reduced by the DPI-scaled padding.
            get
            {
                var rect = ClientRectangle;
                var padding = GetScaledPadding();
                return new Rectangle(rect.X + padding.Left, rect.X + padding.Top,
                    rect.Width - padding.Horizontal, rect.Height - padding.Vertical);
            }
        }

        [DefaultValue(true)]
        public bool AutoHide
        {
            get
            {
                return autoHide;
            }
            set
            {
                autoHide = value;
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        #endregion Public Properties

        #region Events

        /// <summary>
        /// Raised by setFormHidden at the end of a fade-out or on an instant hide, and directly by
        /// the close button before the form closes.
        /// </summary>
        public event EventHandler Hidden;

        public event EventHandler DisplayedNotificationChanged;

        public event EventHandler TitleClick;

        public event EventHandler ContentClick;

        public event EventHandler ImageClick;

        public event EventHandler<FormResizeEventArgs>? FormResize;

        public event EventHandler NotificationCountChanged;

        public event EventHandler DontShowNotifications;

        protected virtual void OnHidden(EventArgs e)
        {
            Hidden?.Invoke(this, e);
        }

        protected virtual void OnDisplayedNotificationChanged(EventArgs e)
        {
            DisplayedNotificationChanged?.Invoke(this, e);
        }

        protected virtual void OnTitleClick(EventArgs e)
        {
            TitleClick?.Invoke(this, e);
        }

        protected virtual void OnContentClick(EventArgs e)
        {
            ContentClick?.Invoke(this, e);
        }

        protected virtual void OnImageClick(EventArgs e)
        {
            ImageClick?.Invoke(this, e);
        }

        protected virtual void OnFormResize(FormResizeEventArgs e)
        {
            FormResize?.Invoke(this, e);
        }

        protected virtual void OnNotificationCountChanged(EventArgs e)
        {
            NotificationCountChanged?.Invoke(this, e);
        }

        protected virtual void OnDontShowNotifications(EventArgs e)
        {
            DontShowNotifications?.Invoke(this, e);
        }

        #endregion Events

        #region Construction and Lifetime

        /// <summary>
        /// User painting with double buffering removes flicker while opacity changes every tick.
        /// Outside the designer, the stay time and the auto-hide switch come from program settings
        /// and override the field defaults.
        /// </summary>
        public FormGenericNotification()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            ForeColor = ThemeManager.Instance.GetActiveTheme(this).NotificationWindowForeground;
            if (!UIUtils.DesignMode)
            {
                ShadowSize = SHADOW_SIZE;
                timeToStay = Program.Settings.NotificationsHideTimeout;
                autoHide = Program.Settings.NotificationsHideAfterTimeout;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Fonts are created on load, where the scale factor of the form is known. The header
            // font is 11 pt and the body font is 10 pt of the UI font family, both scaled for DPI.
            headerFont = ScaleUtils.ScaleFont(this, FontCache.CreateFont(FontManager.UIFont.FontFamily, 11f));
            if (!UIUtils.DesignMode)
            {
                Font = ScaleUtils.ScaleFont(this, FontCache.CreateFont(FontManager.UIFont.FontFamily, 10f));
            }
            recolorImages();
            // loaded gates OnResize, so layout and background refreshes only start once the fonts
            // and icons exist.
            loaded = true;
            ThemeManager.Instance.ThemeChanged += Instance_ThemeChanged;
        }

        /// <summary>
        /// A theme switch makes the background bitmap stale and rebuilds the themed close and
        /// settings icons.
        /// </summary>
        private void Instance_ThemeChanged(object sender, EventArgs e)
        {
            updateBitmapPending = true;
            recolorImages();
        }

        protected override void setTheme(IColorTheme theme)
        {
            ForeColor = theme.NotificationWindowForeground;
            setThemeForChildControl(this, theme);
        }

        /// <summary>
        /// Flat tool-strip buttons get the form background for both normal and hover states, so
        /// hovering changes only the foreground. Panels take the end colour of the body gradient.
        /// </summary>
        protected override void setThemeForControl(Control control, IColorTheme theme)
        {
            base.setThemeForControl(control, theme);
            var button = control as MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton;
            if (button != null && button.ColorStyle == MailClient.Common.UI.Controls.ControlToolStrip.Colors.ColorStyle.Flat)
            {
                button.BackColor = button.HoverBackColor = CommonPaintUtils.EnsureOpaqueOnWindows(theme.FormBackground);
                button.HoverForeColor = ForeColor;
                return;
            }
            if (control is Panel)
            {
                control.BackColor = CommonPaintUtils.EnsureOpaqueOnWindows(theme.NotificationWindowBackgroundEnd);
            }
        }

        /// <summary>
        /// Adding the extended style keeps the popup out of the taskbar and the Alt+Tab list.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x80; // WS_EX_TOOLWINDOW
                return createParams;
            }
        }

        /// <summary>
        /// disposed makes repeated calls return at once. disposing is set for the duration of
        /// teardown so OnPaint and OnPaintBackground skip drawing with half-released images. The
        /// theme handler is removed first so a theme change cannot reach a dead form.
        /// </summary>
        protected override void Dispose(bool shouldDisposeManagedObjects)
        {
            if (disposed)
            {
                return;
            }
            ThemeManager.Instance.ThemeChanged -= Instance_ThemeChanged;
            try
            {
                disposing = true;
                if (shouldDisposeManagedObjects)
                {
                    components.Dispose();
                    closeImage?.Dispose();
                    closeImageOver?.Dispose();
                    settingsImage?.Dispose();
                    settingsImageOver?.Dispose();
                    backgroundBitmap?.Dispose();
                    invertedImage?.Dispose();
                    headerFont = null;
                    backgroundBitmap = null;
                    invertedImage = closeImage = closeImageOver = settingsImage = settingsImageOver = null;
                }
                disposed = true;
                base.Dispose(shouldDisposeManagedObjects);
            }
            catch
            {
            }
            finally
            {
                disposing = false;
            }
        }

        /// <summary>
        /// A Win32Exception raised while the handle is created is caught and ignored, so the form
        /// still comes up.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            try
            {
                base.OnHandleCreated(e);
            }
            catch (Win32Exception)
            {
            }
        }

        #endregion Construction and Lifetime

        #region Showing and Hiding

        public new void Show()
        {
            Show(null);
        }

        /// <summary>
        /// On Windows NT platforms the form and its layered companion window are shown and moved
        /// topmost through native calls, and base Show, along with owner, is only used on other
        /// platforms. OnShown is raised explicitly so the fade logic runs for every call, including
        /// calls on an already visible form.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            if (layeredWindow != null && !layeredWindow.IsDisposed)
            {
                Win32.ShowWindow(layeredWindow.Handle, 4);
                Win32.SetWindowPos(layeredWindow.Handle, Win32.HWND_TOPMOST, layeredWindow.Left, layeredWindow.Top,
                    layeredWindow.Width, layeredWindow.Height, 16u);
            }
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Win32.ShowWindow(Handle, 4);
                Win32.SetWindowPos(Handle, Win32.HWND_TOPMOST, Left, Top, Width, Height, 16u);
            }
            else
            {
                base.Show(owner);
            }
            OnShown(EventArgs.Empty);
        }

        /// <summary>
        /// After the form is visible, the layered companion window is placed in the z-order
        /// relative to this form's handle, so the two stay stacked together.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            if (layeredWindow != null && !layeredWindow.IsDisposed && Visible)
            {
                Win32.ShowWindow(layeredWindow.Handle, 4);
                Win32.SetWindowPos(layeredWindow.Handle, Handle, layeredWindow.Left, layeredWindow.Top,
                    layeredWindow.Width, layeredWindow.Height, 16u);
            }
            base.OnShown(e);
            if (UIUtils.DesignMode)
            {
                return;
            }
            // The fade direction depends on the current phase. From Hidden, opacity starts at 0.05
            // and rises by 25/timeToShow per tick: with 500 ms that is 0.05 per tick, about 19
            // ticks or roughly 475 ms to reach 1. From Disappearing, the fade reverses from the
            // current opacity. A call while Appearing or Visible jumps straight to full opacity
            // and restarts the stay countdown.
            if (!ShowWithoutFading)
            {
                timer.Stop();
                try
                {
                    switch (state)
                    {
                        case NotificationFormState.Hidden:
                            state = NotificationFormState.Appearing;
                            alphaIncrement = (float)TIMER_INTERVAL / timeToShow;
                            timer.Interval = TIMER_INTERVAL;
                            Opacity = 0.05;
                            updateLayeredBackground(false);
                            timer.Start();
                            break;
                        case NotificationFormState.Disappearing:
                            state = NotificationFormState.Appearing;
                            alphaIncrement = (float)TIMER_INTERVAL / timeToShow;
                            timer.Interval = TIMER_INTERVAL;
                            timer.Start();
                            break;
                        case NotificationFormState.Appearing:
                        case NotificationFormState.Visible:
                            state = NotificationFormState.Visible;
                            alphaIncrement = 0f;
                            timer.Interval = timeToStay;
                            Opacity = 1d;
                            updateLayeredBackground(false);
                            if (autoHide)
                            {
                                timer.Start();
                            }
                            break;
                    }
                }
                catch (Win32Exception)
                {
                }
            }
            else
            {
                state = NotificationFormState.Visible;
                updateLayeredBackground(false);
            }
            if (autoHeight)
            {
                setAutoHeight();
            }
            // The layered window's clicks are forwarded so that clicks on it act like clicks on
            // the popup itself.
            if (layeredWindow != null)
            {
                layeredWindow.Click += layeredWindow_Click;
            }
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Starts a fade-out only from Visible or Appearing. Each tick then subtracts
        /// 25/timeToHide, so 0.05 for 500 ms, about 20 ticks from full opacity. From Appearing the
        /// timer is already running, so only the direction and interval change. Without fading, the
        /// form hides at once unless it is already Hidden.
        /// </summary>
        public new void Hide()
        {
            if (!ShowWithoutFading)
            {
                switch (state)
                {
                    case NotificationFormState.Visible:
                        state = NotificationFormState.Disappearing;
                        alphaIncrement = -(float)TIMER_INTERVAL / timeToHide;
                        timer.Interval = TIMER_INTERVAL;
                        timer.Start();
                        break;
                    case NotificationFormState.Appearing:
                        state = NotificationFormState.Disappearing;
                        alphaIncrement = -(float)TIMER_INTERVAL / timeToHide;
                        timer.Interval = TIMER_INTERVAL;
                        break;
                }
                return;
            }
            if (state != NotificationFormState.Hidden)
            {
                setFormHidden();
            }
        }

        public void SuppressNotificationRemove()
        {
            notificationRemoveSuppressed = true;
        }

        public void ResumeNotificationRemove()
        {
            notificationRemoveSuppressed = false;
        }

        /// <summary>
        /// Restarts the visible cycle only when the popup is on screen or fading out. A Hidden
        /// popup stays hidden.
        /// </summary>
        public void Reshow()
        {
            if (state == NotificationFormState.Disappearing || state == NotificationFormState.Visible)
            {
                Show();
            }
        }

        /// <summary>
        /// One handler serves both modes. During a fade the 25 ms ticks step the opacity. In
        /// Visible, alphaIncrement is 0 and opacity is 1, so every timeToStay tick takes the first
        /// branch and hides the popup unless the mouse is over it with re-show enabled, or fading
        /// is suppressed. In that case the timer fires again after another timeToStay and checks
        /// again.
        /// </summary>
        private void timer_OnTimer(object obj, EventArgs ea)
        {
            if (!Visible)
            {
                return;
            }
            try
            {
                // Reaching or passing full opacity ends the fade-in. Without auto-hide the timer
                // stops and the popup stays until it is closed or hidden.
                if (Opacity + alphaIncrement >= 1d)
                {
                    if (IsHandleCreated)
                    {
                        Opacity = 1d;
                        updateLayeredBackground(false);
                    }
                    if (state == NotificationFormState.Appearing)
                    {
                        state = NotificationFormState.Visible;
                        if (autoHide)
                        {
                            timer.Interval = timeToStay;
                        }
                        else
                        {
                            timer.Stop();
                        }
                    }
                    else if (state == NotificationFormState.Visible && (!mouseOver || !reShowOnMouseOver) && !SuppressFadeout)
                    {
                        Hide();
                    }
                }
                else if (Opacity + alphaIncrement <= 0d && state == NotificationFormState.Disappearing)
                {
                    timer.Stop();
                    setFormHidden();
                }
                else if (IsHandleCreated)
                {
                    Opacity += alphaIncrement;
                    updateLayeredBackground(false);
                    Invalidate();
                }
            }
            catch (Win32Exception)
            {
                // Opacity errors are only traced; the timer keeps running and retries on the next
                // tick.
                Trace.WriteLine("Opacity problem: " + Opacity + " transparency key: " + TransparencyKey);
            }
        }

        /// <summary>
        /// Final step of every hide path. It marks the state Hidden before changing visibility,
        /// hides the layered companion too, then raises Hidden.
        /// </summary>
        private void setFormHidden()
        {
            state = NotificationFormState.Hidden;
            Visible = false;
            if (layeredWindow != null)
            {
                layeredWindow.Visible = false;
            }
            OnHidden(EventArgs.Empty);
        }

        #endregion Showing and Hiding

        #region Notifications

        /// <summary>
        /// A grouped notification is expanded into its items. The last added item becomes current,
        /// so the newest is shown first. Reshow restarts the stay timer only if the popup is
        /// already on screen or fading out, so a Hidden popup must be shown separately.
        /// </summary>
        public virtual void ShowNotification(Notification notification)
        {
            IReadOnlyList<Notification> items = notification is GroupedNotification grouped
                ? grouped.Items
                : new Notification[] { notification };
            notifications.AddRange(items);
            OnNotificationCountChanged(EventArgs.Empty);
            currentNotificationIndex = notifications.Count - 1;
            OnDisplayedNotificationChanged(EventArgs.Empty);
            Reshow();
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// Removes the displayed item and keeps the index valid. Removing the last of 3 items
        /// (index 2) leaves count 2, so the index drops to 1. Removing the only item drops the
        /// index to -1 and fades the popup out without a displayed-notification event.
        /// </summary>
        protected void removeCurrentNotification()
        {
            Notification current = CurrentNotification;
            if (current != null)
            {
                notifications.Remove(current);
                OnNotificationCountChanged(EventArgs.Empty);
            }
            if (currentNotificationIndex == notifications.Count)
            {
                currentNotificationIndex--;
            }
            if (notifications.Count == 0)
            {
                Hide();
                return;
            }
            OnDisplayedNotificationChanged(EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// Steps backwards and wraps from the first item to the last. With 4 items, index 0 becomes
        /// 3.
        /// </summary>
        protected void showPreviousNotification()
        {
            currentNotificationIndex--;
            if (currentNotificationIndex < 0)
            {
                currentNotificationIndex = notifications.Count - 1;
            }
            OnDisplayedNotificationChanged(EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// Steps forwards and wraps from the last item to the first. With 4 items, index 3 becomes
        /// 0.
        /// </summary>
        protected void showNextNotification()
        {
            currentNotificationIndex++;
            if (currentNotificationIndex > notifications.Count - 1)
            {
                currentNotificationIndex = 0;
            }
            OnDisplayedNotificationChanged(EventArgs.Empty);
            Invalidate();
        }

        /// <summary>
        /// Can be called from any thread. Membership is checked here, and the removal itself is
        /// queued onto the form's UI thread, where the list is read by painting and layout.
        /// </summary>
        public void RemoveNotification(Notification item)
        {
            if (!notificationRemoveSuppressed && notifications.Contains(item))
            {
                Marshalling.SafeBeginInvoke(this, new Action(() => RemoveNotificationInternal(item)));
            }
        }

        /// <summary>
        /// The current item is captured before removal so the code can tell whether the displayed
        /// notification changed. When the list becomes empty the popup only fades out. Otherwise a
        /// trailing index is clamped, for example index 2 with 2 items left becomes 1, and the
        /// displayed-notification event fires if the index moved or the shown item was removed.
        /// </summary>
        private void RemoveNotificationInternal(Notification item)
        {
            bool currentRemoved = false;
            Notification current = CurrentNotification;
            notifications.Remove(item);
            if (item.Equals(current))
            {
                currentRemoved = true;
            }
            if (notifications.Count == 0)
            {
                Hide();
                return;
            }
            if (currentNotificationIndex >= notifications.Count)
            {
                currentNotificationIndex = notifications.Count - 1;
                OnDisplayedNotificationChanged(EventArgs.Empty);
            }
            else if (currentRemoved)
            {
                OnDisplayedNotificationChanged(EventArgs.Empty);
            }
            OnNotificationCountChanged(EventArgs.Empty);
            Invalidate();
        }

        #endregion Notifications

        #region Painting

        /// <summary>
        /// The title starts after the left padding and, when an icon is present, after the icon
        /// plus 8 scaled pixels. While hovered, it ends before the settings button so the text does
        /// not run under the buttons. Overflow is cut with an ellipsis.
        /// </summary>
        protected virtual void OnPaintTitle(PaintEventArgs e)
        {
            Rectangle titleRect = headerRect;
            titleRect.X = titleRect.X + Padding.Left;
            if (mouseOver)
            {
                titleRect.Width = settingsRect.Left - Padding.Horizontal;
            }
            else
            {
                titleRect.Width = titleRect.Width - Padding.Horizontal;
            }
            if (image != null || bigImage != null || imageList != null)
            {
                int spacing = ScaleUtils.Scale(this, 8);
                titleRect.X += imageRect.Width + spacing;
                titleRect.Width -= imageRect.Width + spacing;
            }
            TextRendererEx.DrawText(e.Graphics, title, headerFont, titleRect,
                ThemeManager.Instance.GetActiveTheme(this).NotificationWindowHeaderForeground,
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Content is word-wrapped inside contentRect, with an ellipsis when the text exceeds the
        /// rectangle's height.
        /// </summary>
        protected virtual void OnPaintContent(PaintEventArgs e)
        {
            TextRendererEx.DrawText(e.Graphics, content, Font, contentRect, ForeColor,
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// The buttons exist only while hovered. Before each icon is drawn, the matching patch of
        /// the background bitmap is copied back under it, offset by the shadow border, so switching
        /// between normal and hover icons leaves no trace of the previous one.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (disposed || disposing)
            {
                return;
            }
            if (mouseOver)
            {
                if (backgroundBitmap != null)
                {
                    e.Graphics.DrawImage(backgroundBitmap, closeRect,
                        new Rectangle(new Point(closeRect.X + SHADOW_SIZE, closeRect.Y + SHADOW_SIZE), closeRect.Size), GraphicsUnit.Pixel);
                }
                Image buttonImage = mouseOverClose ? closeImageOver : closeImage;
                e.Graphics.DrawImage(buttonImage, closeRect);
                if (backgroundBitmap != null)
                {
                    e.Graphics.DrawImage(backgroundBitmap, settingsRect,
                        new Rectangle(new Point(settingsRect.X + SHADOW_SIZE, settingsRect.Y + SHADOW_SIZE), settingsRect.Size), GraphicsUnit.Pixel);
                }
                buttonImage = mouseOverSettings ? settingsImageOver : settingsImage;
                e.Graphics.DrawImage(buttonImage, settingsRect);
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// The text is drawn here rather than in OnPaint, directly over the background bitmap.
        /// OnPaint then adds the buttons on top. The clip rounds the corners only when the shadow
        /// is visible or in preview mode, matching the radius used for the bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (disposed || disposing)
            {
                return;
            }
            base.OnPaintBackground(e);
            if (disposed)
            {
                return;
            }
            if (UIUtils.DesignMode)
            {
                return;
            }
            if (updateBitmapPending)
            {
                updateBackgroundBitmap();
            }
            if (backgroundBitmap != null)
            {
                using (GraphicsPath clipPath = ExtendedGraphics.GetRoundedRect(ClientRectangle, (float)(ShadowVisible || PreviewMode ? CornerRadius : 0)))
                {
                    e.Graphics.SetClip(clipPath);
                    // With a shadow the bitmap is larger than the form, so drawing it at minus
                    // SHADOW_SIZE lines the form's area up with the client origin.
                    if (ShadowVisible)
                    {
                        e.Graphics.DrawImage(backgroundBitmap, -SHADOW_SIZE, -SHADOW_SIZE);
                    }
                    else
                    {
                        e.Graphics.DrawImage(backgroundBitmap, 0, 0);
                    }
                    e.Graphics.ResetClip();
                    OnPaintTitle(e);
                    OnPaintContent(e);
                }
            }
        }

        /// <summary>
        /// Renders the shadow frame, header gradient, body fill, icon and borders into one bitmap.
        /// It bails out, leaving the rebuild pending, until layout has produced a header rectangle
        /// and the form is at least as tall as the scaled header.
        /// </summary>
        protected override void updateBackgroundBitmap()
        {
            if (backgroundBitmap != null)
            {
                backgroundBitmap.Dispose();
                backgroundBitmap = null;
            }
            int scaledHeaderHeight = ScaleUtils.Scale(this, headerHeight);
            if (headerRect.IsEmpty || Width == 0 || Height < scaledHeaderHeight)
            {
                return;
            }
            updateBitmapPending = false;
            // With a shadow, a 300x120 form gets a 318x138 bitmap, 9 pixels of shadow on each
            // side.
            Size bitmapSize = ShadowVisible ? new Size(Width + 2 * SHADOW_SIZE, Height + 2 * SHADOW_SIZE) : Size;
            backgroundBitmap = new Bitmap(bitmapSize.Width, bitmapSize.Height);
            using (Graphics g = Graphics.FromImage(backgroundBitmap))
            {
                // The shadow is built from four corner images and four edge strips, each 10 pixels
                // thick, tiled between the corners. The transform then shifts all later drawing by
                // the shadow size so the rest can use form coordinates.
                if (ShadowVisible)
                {
                    Size cornerSize = MailClient.Properties.Resources.notification_shadow_upperLeft.Size;
                    g.DrawImage(MailClient.Properties.Resources.notification_shadow_upperLeft,
                        new Rectangle(new Point(0, 0), cornerSize));
                    g.DrawImage(MailClient.Properties.Resources.notification_shadow_upperRight,
                        new Rectangle(new Point(bitmapSize.Width - cornerSize.Width, 0), cornerSize));
                    g.DrawImage(MailClient.Properties.Resources.notification_shadow_bottomLeft,
                        new Rectangle(new Point(0, bitmapSize.Height - cornerSize.Height), cornerSize));
                    g.DrawImage(MailClient.Properties.Resources.notification_shadow_bottomRight,
                        new Rectangle(new Point(bitmapSize.Width - cornerSize.Width, bitmapSize.Height - cornerSize.Height), cornerSize));
                    drawImageTiledX(g, MailClient.Properties.Resources.notification_shadow_upper,
                        new Rectangle(cornerSize.Width, 0, bitmapSize.Width - 2 * cornerSize.Width, 10));
                    drawImageTiledX(g, MailClient.Properties.Resources.notification_shadow_bottom,
                        new Rectangle(cornerSize.Width, bitmapSize.Height - 10, bitmapSize.Width - 2 * cornerSize.Width, 10));
                    drawImageTiledY(g, MailClient.Properties.Resources.notification_shadow_left,
                        new Rectangle(0, cornerSize.Height, 10, bitmapSize.Height - 2 * cornerSize.Height));
                    drawImageTiledY(g, MailClient.Properties.Resources.notification_shadow_right,
                        new Rectangle(bitmapSize.Width - 10, cornerSize.Height, 10, bitmapSize.Height - 2 * cornerSize.Height));
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.TranslateTransform(SHADOW_SIZE, SHADOW_SIZE);
                }

                int radius = ShadowVisible || PreviewMode ? CornerRadius : 0;
                IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
                // The header and body fills pass opposite flag pairs to the rounded-rectangle
                // helper, and the outer border passes both. The body starts one pixel above the
                // header bottom so the two fills overlap with no gap.
                using (Brush headerBrush = new LinearGradientBrush(headerRect, theme.NotificationWindowHeaderStart,
                    theme.NotificationWindowHeaderEnd, LinearGradientMode.Vertical))
                {
                    ExtendedGraphics.FillRoundRectangle(g, headerBrush, 0, 0, headerRect.Width - 1, headerRect.Height, radius, true, false);
                }

                Rectangle bodyRect = new Rectangle(0, scaledHeaderHeight, Width, Height - scaledHeaderHeight);
                // Identical start and end colours use a plain solid brush instead of a gradient.
                if (theme.NotificationWindowBackgroundStart == theme.NotificationWindowBackgroundEnd)
                {
                    using (Brush bodyBrush = new SolidBrush(theme.NotificationWindowBackgroundStart))
                    {
                        ExtendedGraphics.FillRoundRectangle(g, bodyBrush, 0, scaledHeaderHeight - 1, bodyRect.Width - 1, bodyRect.Height, radius, false, true);
                    }
                }
                else
                {
                    using (Brush bodyBrush = new LinearGradientBrush(bodyRect, theme.NotificationWindowBackgroundStart,
                        theme.NotificationWindowBackgroundEnd, theme.NotificationWindowBackgroundGradientAngle))
                    {
                        ExtendedGraphics.FillRoundRectangle(g, bodyBrush, 0, scaledHeaderHeight - 1, bodyRect.Width - 1, bodyRect.Height, radius, false, true);
                    }
                }

                // A big image is clipped to a rounded path whose radius is derived from the corner
                // radius. Because it sits in the corner of the window, it follows the rounded
                // outline.
                if (bigImage != null)
                {
                    using (GraphicsPath imagePath = ExtendedGraphics.GetRoundedRect(
                        new Rectangle(imageRect.X - 1, imageRect.Y - 1, imageRect.Width + 1, imageRect.Height + 1),
                        (float)((radius - 2) / 2), true, false, false, false))
                    {
                        g.SetClip(imagePath);
                        g.DrawImage(bigImage, imageRect);
                        g.ResetClip();
                    }
                }
                else if (image != null || imageList != null)
                {
                    // The image is inverted only when allowed and both header colours are dark.
                    // The inverted copy is made once and cached in invertedImage.
                    bool invert = AllowImageInvert && ColorExtensions.IsDarkColor(theme.NotificationWindowHeaderStart) &&
                        ColorExtensions.IsDarkColor(theme.NotificationWindowHeaderEnd);
                    Image headerImage = image;
                    if (headerImage == null)
                    {
                        // Without an explicit image, the best image-list entry for a 16x16 scaled
                        // size is used.
                        Size iconSize = ScaleUtils.Scale(this, new Size(16, 16));
                        headerImage = imageList?.GetSuitableImageForSize(iconSize, false);
                    }
                    if (invert)
                    {
                        if (invertedImage == null)
                        {
                            invertedImage = CommonPaintUtils.MakeInvertedImage(headerImage);
                        }
                        headerImage = invertedImage;
                    }
                    if (headerImage != null)
                    {
                        g.DrawImage(headerImage, imageRect);
                    }
                }

                using (Pen borderPen = new Pen(theme.NotificationWindowBorder))
                {
                    ExtendedGraphics.DrawRoundRectangle(g, borderPen, 0, 0, Width - 1, Height - 1, radius, true, true);
                }
                using (Pen headerBorderPen = new Pen(theme.NotificationWindowHeaderBorder))
                {
                    ExtendedGraphics.DrawRoundRectangle(g, headerBorderPen, 0, 0, bodyRect.Width - 1, scaledHeaderHeight - 1, radius, true, false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the close and settings icons, in normal and hover colours, from the active
        /// theme. The old images are disposed first. The cross image has its fixed grey replaced by
        /// the theme colour, and the customize image is tinted. Both are taken at the 16-pixel
        /// scaled size.
        /// </summary>
        private void recolorImages()
        {
            closeImage?.Dispose();
            closeImageOver?.Dispose();
            settingsImage?.Dispose();
            settingsImageOver?.Dispose();
            Size iconSize = ScaleUtils.Scale(this, new Size(16, 16));
            Image customizeImage = MultiResImageResources.Customize.GetSuitableImageForSize(iconSize, false);
            Image crossImage = MailClient.Common.UI.ImageResources.CrossGray.GetSuitableImageForSize(iconSize, false);
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            closeImage = CommonPaintUtils.RecolorImage(crossImage, Color.FromArgb(181, 181, 181), theme.NotificationWindowHeaderIconColor);
            closeImageOver = CommonPaintUtils.RecolorImage(crossImage, Color.FromArgb(181, 181, 181), theme.NotificationWindowHeaderIconOverColor);
            settingsImage = CommonPaintUtils.MakeTintedImage(customizeImage, theme.NotificationWindowHeaderIconColor);
            settingsImageOver = CommonPaintUtils.MakeTintedImage(customizeImage, theme.NotificationWindowHeaderIconOverColor);
        }

        #endregion Painting

        #region Mouse and Layout

        /// <summary>
        /// Hovering during a fade-out brings the popup back to full opacity when re-show is enabled
        /// and there is something to show. The layout pass then makes room for the buttons.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (reShowOnMouseOver && notifications.Count > 0 && state == NotificationFormState.Disappearing)
            {
                Show();
            }
            mouseOver = true;
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// MouseLeave also fires when the pointer moves onto a child control or opens the menu. The
        /// stay countdown restarts only when the cursor is really outside the client area and the
        /// popup is Visible with fading not suppressed. Otherwise mouseOver stays set.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Cursor = Cursors.Default;
            Point cursorPosition = PointToClient(Cursor.Position);
            if (!ClientRectangle.Contains(cursorPosition))
            {
                if (state == NotificationFormState.Visible && !SuppressFadeout)
                {
                    timer.Stop();
                    alphaIncrement = 0f;
                    timer.Interval = timeToStay;
                    if (autoHide)
                    {
                        timer.Start();
                    }
                }
                mouseOver = false;
            }
            PerformLayout();
            Invalidate();
        }

        /// <summary>
        /// A user-initiated or unspecified close is cancelled unless the popup is Hidden. This is
        /// why the close button sets the state to Hidden before calling Close.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                e.Cancel = state != NotificationFormState.Hidden;
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Only one hover flag is updated per move, which repaints just when the close or settings
        /// hover state flips. The hand cursor appears over the content only when HandCursorOverText
        /// is on.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            bool overClose = closeRect.Contains(e.Location);
            if (overClose != mouseOverClose)
            {
                mouseOverClose = overClose;
                Invalidate();
            }
            else
            {
                bool overSettings = settingsRect.Contains(e.Location);
                if (overSettings != mouseOverSettings)
                {
                    mouseOverSettings = overSettings;
                    Invalidate();
                }
            }
            Cursor = handCursorOverText && contentRect.Contains(e.Location) ? CommonUIUtils.HandCursor : Cursors.Default;
        }

        /// <summary>
        /// Comparing with oldSize ignores resize calls that do not change the size. Layout and the
        /// layered background refresh run only after load and outside setAutoHeight. FormResize is
        /// raised in every case with the old and new sizes.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (oldSize != Size)
            {
                if (loaded && !suspendLayout)
                {
                    doLayout();
                    updateLayeredBackground(true);
                }
                OnFormResize(new FormResizeEventArgs(oldSize, Size));
                oldSize = Size;
            }
        }

        /// <summary>
        /// Read-only popups ignore clicks. A left click anywhere, or any button on the settings
        /// icon, goes through performMouseClick. A middle or right click elsewhere starts a
        /// fade-out.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            e = CommonUIUtils.CompatibleEvent(e);
            if (ReadOnly)
            {
                return;
            }
            if (e.Button == MouseButtons.Left || settingsRect.Contains(e.Location))
            {
                performMouseClick(e.Location);
                return;
            }
            if (e.Button == MouseButtons.Middle || e.Button == MouseButtons.Right)
            {
                Hide();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            doLayout();
        }

        /// <summary>
        /// Derives every hit rectangle from the current size, the scaled header height and the
        /// scaled padding. For a 300-pixel-wide form at 100% with a right padding of 10, closeRect
        /// is at x 272, y 12, size 16, and settingsRect sits 24 pixels to its left at x 248.
        /// contentRect starts 5 pixels below the header and is 10 pixels shorter than the remaining
        /// height.
        /// </summary>
        private void doLayout()
        {
            int scaledHeaderHeight = ScaleUtils.Scale(this, headerHeight);
            headerRect = new Rectangle(0, 0, Width, scaledHeaderHeight);
            Padding padding = GetScaledPadding();
            contentRect = new Rectangle(padding.Left, scaledHeaderHeight + 5, Width - padding.Horizontal, Height - scaledHeaderHeight - 10);
            int iconSize = ScaleUtils.Scale(this, 16);
            closeRect = new Rectangle(Width - padding.Right - iconSize - 2, (scaledHeaderHeight - iconSize) / 2, iconSize, iconSize);
            settingsRect = closeRect;
            settingsRect.X -= settingsRect.Width + iconSize / 2;
            // The image rectangle follows the same priority as painting: big image, then Image,
            // then image list. When none is set, imageRect keeps its previous value.
            if (bigImage != null)
            {
                Size size = CommonPaintUtils.GetScaledImageSize(bigImage.Size, new Size(2 * scaledHeaderHeight, scaledHeaderHeight - 2), true);
                imageRect = new Rectangle(1, 1, size.Width, size.Height);
            }
            else if (image != null)
            {
                Size size = CommonPaintUtils.GetScaledImageSize(image.Size, new Size(2 * scaledHeaderHeight, ImageHeight), true);
                imageRect = new Rectangle(padding.Left, (scaledHeaderHeight - size.Height) / 2, size.Width, size.Height);
            }
            else if (imageList != null)
            {
                imageRect = new Rectangle(padding.Left, (scaledHeaderHeight - iconSize) / 2, iconSize, iconSize);
            }
        }

        /// <summary>
        /// Measures the content at the current content width with unlimited height and grows the
        /// window only when the text needs more room. If the text needs 70 pixels and contentRect
        /// is 50 tall, the window grows by 23: the 20-pixel shortfall plus a margin of 3. Top moves
        /// up by the same amount, so the bottom edge stays in place.
        /// </summary>
        private void setAutoHeight()
        {
            Size textSize = TextRenderer.MeasureText(Content, Font, new Size(contentRect.Width, int.MaxValue),
                TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak);
            int delta = textSize.Height - contentRect.Height;
            if (delta > 0)
            {
                delta += 3;
                suspendLayout = true;
                contentRect.Height += delta;
                Height += delta;
                Top -= delta;
                suspendLayout = false;
                updateLayeredBackground(true);
                Invalidate();
            }
        }

        /// <summary>
        /// Scales each side of the stored unscaled padding with the form's current DPI factor.
        /// </summary>
        private Padding GetScaledPadding()
        {
            SizeF scaleFactor = ScaleUtils.GetScaleFactor(this);
            return new Padding(ScaleUtils.Scale(scaleFactor, defaultPadding.Left), ScaleUtils.Scale(scaleFactor, defaultPadding.Top),
                ScaleUtils.Scale(scaleFactor, defaultPadding.Right), ScaleUtils.Scale(scaleFactor, defaultPadding.Bottom));
        }

        /// <summary>
        /// Hit-tests in priority order: close, settings, image, header, content. The first match
        /// wins. The buttons and image lie inside the header, so they must be tested before it.
        /// </summary>
        protected override void performMouseClick(Point location)
        {
            if (closeRect.Contains(location))
            {
                // The state is set to Hidden before Close so OnFormClosing does not cancel the
                // close.
                state = NotificationFormState.Hidden;
                OnHidden(EventArgs.Empty);
                Close();
                return;
            }
            if (settingsRect.Contains(location))
            {
                Activate();
                // The account is stored on the menu when it opens, so the per-account item uses
                // the account that was current at that moment, even if the displayed notification
                // changes while the menu is open.
                contextMenuSettings.Tag = CurrentNotificationAccount;
                prepareContextMenu();
                contextMenuSettings.Show(this, new Point(settingsRect.Right, settingsRect.Top), ToolStripDropDownDirection.AboveLeft);
                return;
            }
            if (imageRect.Contains(location))
            {
                OnImageClick(EventArgs.Empty);
                return;
            }
            if (headerRect.Contains(location))
            {
                OnTitleClick(EventArgs.Empty);
                return;
            }
            if (contentRect.Contains(location))
            {
                OnContentClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Brings this form to the top, then treats the click as if it landed on the popup, mapping
        /// the screen cursor position into client coordinates.
        /// </summary>
        private void layeredWindow_Click(object sender, EventArgs e)
        {
            if (!IsDisposed)
            {
                Win32.SetWindowPos(Handle, Win32.HWND_TOPMOST, Left, Top, Width, Height, 16u);
                performMouseClick(PointToClient(MousePosition));
            }
        }

        #endregion Mouse and Layout

        #region Context Menu

        /// <summary>
        /// The menu is rebuilt on every open so its items match the current notification. The
        /// "don't show" item and its separator are left out when the notification's handler forces
        /// the popup. The per-account item appears only when the notification has an account.
        /// </summary>
        private void prepareContextMenu()
        {
            contextMenuSettings.Items.Clear();
            ToolStripMenuItem menuDontShow = new ToolStripMenuItem(string.Format(MailClient.Resources.UI.Forms.DontShowPopupFor, NotificationDisplayName));
            ToolStripMenuItem menuCustomize = new ToolStripMenuItem(MailClient.Resources.UI.Forms.CustomizeNotifications);
            menuDontShow.Click += menu_DontShow_Click;
            menuCustomize.Click += menu_CustomizeNotifications_Click;
            INotificationHandler handler = Notifier.Instance.GetHandler(CurrentNotification);
            if (handler == null || !handler.IsForcedPopup)
            {
                contextMenuSettings.Items.Add(menuDontShow);
                contextMenuSettings.Items.Add(new ToolStripSeparator());
            }
            contextMenuSettings.Items.Add(menuCustomize);
            IAccount account = CurrentNotificationAccount;
            if (account != null)
            {
                ToolStripMenuItem menuCustomizeForAccount = new ToolStripMenuItem(string.Format(MailClient.Resources.UI.Forms.CustomizeNotificationsFor, account.Configuration.AccountName));
                menuCustomizeForAccount.Click += menu_customizeNotificationsForAccount_Click;
                contextMenuSettings.Items.Add(menuCustomizeForAccount);
            }
        }

        private void menu_customizeNotificationsForAccount_Click(object sender, EventArgs e)
        {
            UISettingsManager.ShowSettingsOnNotifications(contextMenuSettings.Tag as IAccount);
        }

        private void menu_CustomizeNotifications_Click(object sender, EventArgs e)
        {
            UISettingsManager.ShowSettingsOnNotifications(null);
        }

        /// <summary>
        /// Raises DontShowNotifications; the subscriber decides how to stop these popups.
        /// </summary>
        private void menu_DontShow_Click(object sender, EventArgs e)
        {
            OnDontShowNotifications(e);
        }

        /// <summary>
        /// Once the menu closes, SuppressFadeout no longer holds. Replaying the mouse-leave logic
        /// restarts the stay countdown if the pointer has left the popup.
        /// </summary>
        private void contextMenuSettings_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            OnMouseLeave(e);
        }

        #endregion Context Menu
    }
}
