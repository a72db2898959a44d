using MailClient.Common.UI;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms
{
    /// <summary>
    /// Represents Blank Form that is used as base class for all popup windows.
    /// </summary>
    public partial class FormPopup : LayeredBaseForm
    {
        #region Variables

        EventHandler controlLeave;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when form is hidden.
        /// </summary>
        public event EventHandler FormHidden;

        /// <summary>
        /// Occurs when form is hiding.
        /// </summary>
        public event EventHandler FormHiding;

        /// <summary>
        /// Occurs when window is beeing shown.
        /// </summary>
        public event EventHandler FormShowing;

        /// <summary>
        /// Occurs when window has been shown.
        /// </summary>
        public event EventHandler FormShown;

        #endregion

        #region Properties

        protected override bool ShowWithoutActivation => true;

        /// <summary>
        /// Gets client rectangle - always at point 0,0.
        /// </summary>
        public new virtual Rectangle ClientRectangle => base.ClientRectangle;

        /// <summary>
        /// Gets or sets client size.
        /// </summary>
        public new virtual Size ClientSize { get => base.ClientSize; set => base.ClientSize = value; }

        /// <summary>
        /// Gets value indicating whether to show transparent background color.
        /// </summary>
        public override bool ShowTransparentBackground => false;

        /// <summary>
        /// Gets value indicating if form should be disposed when it is no longer visible.
        /// </summary>
        public bool DisposeOnHide { get; set; } = true;

        /// <summary>
        /// Gets show state of the form.
        /// </summary>
        [Browsable(false)]
        public FormShowState ShowState => showState;

        #endregion

        #region Enumerations

        /// <summary>
        /// Enumeration of possible states of popup window.
        /// </summary>
        public enum FormShowState
        {
            /// <summary>
            /// Form is showing.
            /// </summary>
            Showing,

            /// <summary>
            /// Form is hiding.
            /// </summary>
            Hiding,

            /// <summary>
            /// Form is visible.
            /// </summary>
            Visible,

            /// <summary>
            /// Form is hidden.
            /// </summary>
            Hidden
        }

        #endregion

        private FormShowState showState = FormShowState.Hidden;

        #region Methods
        /// <summary>
        /// Initializes form.
        /// </summary>
        public FormPopup()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            controlLeave = new EventHandler(control_MouseLeave);
            InitializeComponent();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams baseParams = base.CreateParams;

                // Adds the extended style 0x80 so the popup does not get a taskbar button or
                // appear in the Alt+Tab list.
                baseParams.ExStyle |= 0x80;

                // Define for macOS: name of control type
                if (OperatingSystem.IsMacOS())
                {
                    baseParams.ClassName = "PANEL";
                }

                return baseParams;
            }
        }

        protected override void WndProc(ref Message m)
        {
            bool hideForm = false;
            // WM_MOUSEACTIVATE returns this value, so a click neither activates the popup nor
            // reaches the control under the mouse.
            const int MA_NOACTIVATEANDEAT = 3;
            switch (m.Msg)
            {
                case 0x0021:/*WM_MOUSEACTIVATE*/
                    m.Result = (IntPtr)MA_NOACTIVATEANDEAT;
                    return;
                // WParam 0 means the application is losing activation to another application, so
                // the popup must go.
                case 0x001C:/*WM_ACTIVATEAPP*/
                    // see if window has been deactivated so that we can hide it
                    if ((Int32)m.WParam == 0)
                    {
                        hideForm = true; // set the flag - don't hide here, because it will cause problem with contextmenustrip or with ctrl+alt+tab
                    }
                    break;
                // WParam 0 means this window is being deactivated. LParam holds the handle of the
                // window gaining activation, which may be null or not a WinForms control.
                case 0x0006:/*WM_ACTIVATE*/
                    // other window could be activated - check the new window - we don't want to hide window on any controls of our window.
                    if ((Int32)m.WParam == 0)
                    {
                        // find control, that is about to be activated
                        Control activatingControl = Control.FromHandle(m.LParam);

                        // contextMenuStrip must be handled appropriately
                        ContextMenuStrip strip = activatingControl as ContextMenuStrip;
                        // A context menu that takes activation must not close the popup at once.
                        // The popup hides only after the menu closes, see Strip_Closed.
                        if (strip != null)
                        {
                            strip.Closed += Strip_Closed;
                        }
                        else
                        {
                            // find window of the control
                            PopupWindowHelper popup = activatingControl as PopupWindowHelper;

                            // Hide unless the activated window is a PopupWindowHelper whose source
                            // control lives on this form. A helper without a source control also
                            // causes a hide.
                            if (popup == null || popup.SourceControl?.FindForm() != this)
                            {
                                // if control is not in this window and is not FormBalloonDetail
                                if (!(activatingControl is FormBalloonDetail))
                                {
                                    hideForm = true; // set the flag
                                }
                            }
                        }
                    }
                    break;
                // WParam 0 means the window has been disabled, for example by a modal dialog,
                // which cannot interact with the popup.
                case 0x000A:/*WM_ENABLE*/
                    // window has been disabled
                    if ((Int32)m.WParam == 0)
                    {
                        hideForm = true;
                    }
                    break;
            }

            // Hide runs only after default processing, so the activation message is fully handled
            // before the fade starts.
            base.WndProc(ref m);
            if (hideForm)
            {
                Hide(); // hide the window
            }
        }

        /// <summary>
        /// Raised once for a context menu that took activation from the popup. The handler removes
        /// itself so it is not raised again for later closings.
        /// </summary>
        void Strip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Hide();
            ContextMenuStrip strip = sender as ContextMenuStrip;
            if (strip != null)
            {
                strip.Closed -= Strip_Closed;
            }
        }

        /// <summary>
        /// Shows the form.
        /// </summary>
        public void Show()
        {
            Show(null);
        }

        /// <summary>
        /// Shows the form.
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            // Showing again while Hiding reverses the fade from the current opacity. A call while
            // Showing or Visible does nothing.
            if (showState == FormShowState.Hidden || showState == FormShowState.Hiding)
            {
                try
                {
                    // Only a fully hidden form restarts the fade at 0.3. A form that is hiding
                    // keeps its current opacity.
                    if (!ShowWithoutFading && showState == FormShowState.Hidden)
                    {
                        base.Opacity = 0.3;
                    }
                }
                catch (Win32Exception)
                {
                    System.Diagnostics.Trace.WriteLine($"Opacity problem: {base.Opacity} transparency key: {base.TransparencyKey}");
                }

                if (!ShowWithoutFading)
                {
                    showState = FormShowState.Showing;
                }
                if (!Visible)
                {
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        // Get valid owner hwnd
                        if ((owner != null) && (WinApi.Win32.GetWindow(owner.Handle, (uint)3) is IntPtr ownerHwnd) && (ownerHwnd != IntPtr.Zero))
                        {
                            // Show owner first and set it as actual owner
                            if (layeredWindow == null)
                            {
                                // Reading Handle creates the window, and with it the layered
                                // background window, so it can be owned and placed first.
                                _ = Handle;
                            }
                            if ((layeredWindow != null) && !layeredWindow.IsDisposed)
                            {
                                // The owner is cast to Form. Any other IWin32Window implementation
                                // throws here.
                                layeredWindow.Owner = (Form)owner;
                                updateLayeredBackground(false);
                                WinApi.Win32.ShowWindow(layeredWindow.Handle, (uint)WinApi.Win32.Sw.SW_SHOWNOACTIVATE);
                                WinApi.Win32.SetWindowPos(layeredWindow.Handle, ownerHwnd, layeredWindow.Left, layeredWindow.Top, layeredWindow.Width, layeredWindow.Height, (uint)WinApi.Win32.Swp.SWP_NOACTIVATE);
                            }
                            // The layered background is shown first and the form afterwards, so
                            // the form stays on top of its background.
                            Owner = (Form)owner;
                            WinApi.Win32.ShowWindow(Handle, (uint)WinApi.Win32.Sw.SW_SHOWNOACTIVATE);
                            WinApi.Win32.SetWindowPos(Handle, ownerHwnd, Location.X, Location.Y, Width, Height, (uint)WinApi.Win32.Swp.SWP_NOACTIVATE); // place it on top
                        }
                        else
                        {
                            if ((layeredWindow != null) && !layeredWindow.IsDisposed)
                            {
                                // If owner isn't set - our layered window shouldn't have this window as owner!!!
                                layeredWindow.Owner = owner as Form;
                                // Make them shown
                                WinApi.Win32.ShowWindow(layeredWindow.Handle, (uint)WinApi.Win32.Sw.SW_SHOWNOACTIVATE);
                            }

                            base.Show(owner);
                        }
                    }
                    else
                    {
                        base.Show(owner);
                    }
                    Visible = true;
                }

                if (ShowWithoutFading)
                {
                    setFormShown();
                }
                else
                {
                    timerFade.Start();
                    OnFormShowing(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Hides the form.
        /// </summary>
        public void Hide()
        {
            // Does nothing while a fade-out is already running or the form is not visible.
            // Otherwise fading the form starts a timer, or without fading the form is hidden and
            // raises its event at once.
            if (showState != FormShowState.Hiding && Opacity >= 0 && Visible)
            {
                if (ShowWithoutFading)
                {
                    setFormHidden();
                }
                else
                {
                    showState = FormShowState.Hiding;
                    OnFormHiding(EventArgs.Empty);
                    if (!timerFade.Enabled)
                    {
                        timerFade.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when window handle is created.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            try
            {
                // exception "Error creating window handle" sometimes occurs
                base.OnHandleCreated(e);
            }
            catch (Win32Exception)
            {
            }
        }

        /// <summary>
        /// A close by the user or with no reason is cancelled unless the form is already Hidden.
        /// This keeps the form until the fade-out has finished.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                // they tried to close us - set cancel to true if we're not
                // hidden.
                e.Cancel = showState != FormShowState.Hidden;
            }

            base.OnFormClosing(e);
        }


        /// <summary>
        /// The event argument carries no position, so the current screen position of the cursor is
        /// used.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            // don't use e tahat is always (0,0)!!!
            doMouseLeave(MousePosition);
        }

        /// <summary>
        /// Losing focus starts hiding the popup. When the form is disposed on hide, it then closes.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Hide();
        }

        /// <summary>
        /// Child controls raise their own MouseLeave, not the form's, so every added control and
        /// all of its nested children are hooked.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            addControlEvents(e.Control.EnsureNotNull());
        }

        private void doMouseLeave(System.Drawing.Point pt)
        {
            if (OperatingSystem.IsMacOS())
            {
                // On macOS the leave is ignored while the cursor is still inside the bounds,
                // trimmed by 1 pixel on two sides.
                if (CommonUIUtils.Inset(Bounds, 0, 1, 1, 0).Contains(pt))
                {
                    return;
                }
            }

            Form? windowUnderMouse = null;
            Control? controlUnderMouse = Control.FromChildHandle(WinApi.Win32.WindowFromPoint(pt));
            if (controlUnderMouse != null)
            {
                // Find window of the control
                windowUnderMouse = controlUnderMouse.FindForm();
            }

            // Check child window or its context menu
            if ((windowUnderMouse is FormPopup windowMouse) && (windowMouse.Owner == this))
            {
                return;
            }

            // Check mouse leave
            bool bMouseLeave = false;

            if (!ClientRectangle.Contains(PointToClient(pt)))
            {
                // Mous is leaving window area
                bMouseLeave = true;
            }
            else
            {
                // If cursor is in or on context menu - do nothing
                if (CommonUIUtils.IsInContextMenu(pt))
                {
                    return;
                }

                // The cursor is inside the client area but over another window on top of it. This
                // counts as leaving, unless the form is already fading out.
                if ((controlUnderMouse == null) || (controlUnderMouse.FindForm() != this))
                {
                    // If hiding form is not entered
                    if (showState != FormShowState.Hiding)
                    {
                        // Mouse is hovering this window and one of its child windows
                        bMouseLeave = true;
                    }
                }
            }

            if (bMouseLeave)
            {
                // Forward event to this instance
                base.OnMouseLeave(EventArgs.Empty);
                // If current context menu or child window is open
                if (Owner is FormPopup)
                {
                    // Forward event to owner window - context menu doesn't forward event to owner window if this is not master
                    if (!Owner!.ClientRectangle.Contains(Owner.PointToClient(pt)))
                    {
                        ((FormPopup)Owner).OnMouseLeave(EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Hooks are added depth-first. Controls added to a child after this call are not hooked.
        /// </summary>
        void addControlEvents(Control ctrl)
        {
            foreach (Control item in ctrl.Controls)
            {
                addControlEvents(item);
            }

            ctrl.MouseLeave += controlLeave;
        }

        void control_MouseLeave(object? sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        /// <summary>
        /// Occurs when window has been shown.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnFormShown(EventArgs e)
        {
            FormShown?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when window is beeing hiding.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnFormHiding(EventArgs e)
        {
            FormHiding?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when window is beeing shown.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnFormShowing(EventArgs e)
        {
            FormShowing?.Invoke(this, e);
        }

        /// <summary>
        /// Occurs when window has been hidden.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected virtual void OnFormHidden(EventArgs e)
        {
            FormHidden?.Invoke(this, e);
        }

        void timerFade_Tick(object sender, EventArgs e)
        {
            // One tick is 30 ms. Fading in moves 0.2 per tick, so from 0.3 it reaches 1 in 4
            // ticks. Fading out moves 0.1 per tick, so from 1 it reaches 0 in about 10 ticks.
            float transparency = (showState == FormShowState.Showing ? 0.2f : -0.1f);
            try
            {
                if (Opacity + transparency >= 1)
                {
                    Opacity = 1;
                    timerFade.Stop();
                    setFormShown();
                }
                else if (Opacity + transparency <= 0)
                {
                    timerFade.Stop();
                    setFormHidden();
                }
                else
                {
                    Opacity += transparency;
                    updateLayeredBackground(false);
                }
            }
            catch (Win32Exception)
            {
                System.Diagnostics.Trace.WriteLine($"Opacity problem: {Opacity} transparency key: {base.TransparencyKey}");
            }
        }

        /// <summary>
        /// The state is set to Hidden before Close, so that OnFormClosing lets the close go
        /// through. Subscribers to FormHidden run before any dispose.
        /// </summary>
        private void setFormHidden()
        {
            showState = FormShowState.Hidden; // set showstate
            Visible = false; // hide window
            OnFormHidden(EventArgs.Empty); // raise event
            if (DisposeOnHide)
            {
                Close(); // close the window
            }
        }

        private void setFormShown()
        {
            showState = FormShowState.Visible;
            updateLayeredBackground(false);
            OnFormShown(EventArgs.Empty);
        }

        #endregion
    }
}
