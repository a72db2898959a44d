namespace MailClient.UI.Themes.ThemeControlPicker;

using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MailClient.ThemeEditor.Model;
using MailClient.UI.Themes.ThemeControlPicker;
using WinApi;

public static class ThemeControlPicker
{
    private static ThemePickerMessageFilter? messageFilter;

    private static Action<string>? callback;

    /// <summary>
    /// Starts the pick.
    /// </summary>
    /// <param name="callback">The callback.</param>
    public static void StartPick(Action<string> callback)
    {
        if (messageFilter is null)
        {
            ThemeControlPicker.callback = callback;
            messageFilter = new ThemePickerMessageFilter();
            Application.AddMessageFilter(messageFilter);

            messageFilter.ExitNeeded += MessageFilter_ExitNeeded;
            messageFilter.Pick += MessageFilter_Pick;
            messageFilter.ControlHovered += MessageFilter_ControlHovered;
        }
    }

    /// <summary>
    /// Messages the filter control hovered.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ThemePickerMessageFilter.ControlHoveredEventArgs"/> instance containing the event data.</param>
    private static void MessageFilter_ControlHovered(object? sender, ThemePickerMessageFilter.ControlHoveredEventArgs e)
    {
        // Replacing the argument's control makes the filter frame the mapped part instead of the
        // raw control under the cursor.
        var mapped = ControlToColorGroupMapping.MapControl(e.Control);
        e.Control = mapped;
    }

    /// <summary>
    /// Messages the filter pick.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ThemePickerMessageFilter.ControlHoveredEventArgs"/> instance containing the event data.</param>
    private static void MessageFilter_Pick(object? sender, ThemePickerMessageFilter.ControlHoveredEventArgs e)
    {
        // A control with no group still yields a result, FormsGeneral, so a pick always reports a
        // group name.
        Finish(ControlToColorGroupMapping.FindGroupByControl(e.Control) ?? ColorGroupType.FormsGeneral);
    }

    /// <summary>
    /// Messages the filter exit needed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private static void MessageFilter_ExitNeeded(object? sender, EventArgs e)
    {
        // An empty string tells the callback that picking was cancelled rather than completed.
        Finish(string.Empty);
    }

    /// <summary>
    /// Finishes the specified color group.
    /// </summary>
    /// <param name="colorGroup">The color group.</param>
    private static void Finish(string colorGroup)
    {
        if (messageFilter != null)
        {
            Application.RemoveMessageFilter(messageFilter);
        }

        // Clearing the filter lets StartPick begin a new session; while one runs, further
        // StartPick calls are ignored and keep the first callback.
        messageFilter = null;
        callback?.Invoke(colorGroup);
    }
}

/// <seealso cref="System.Windows.Forms.IMessageFilter" />
public class ThemePickerMessageFilter : System.Windows.Forms.IMessageFilter
{
    /// <summary>
    /// Occurs when [exit needed].
    /// </summary>
    public event EventHandler? ExitNeeded;

    /// <summary>
    /// Occurs when [pick].
    /// </summary>
    public event EventHandler<ControlHoveredEventArgs>? Pick;

    /// <summary>
    /// Occurs when [control hovered].
    /// </summary>
    public event EventHandler<ControlHoveredEventArgs>? ControlHovered;

    private Control? lastControl;

    private Control? lastHoveredControl;

    private Form? borderLeft;

    private Form? borderTop;

    private Form? borderRight;

    private Form? borderBottom;

    private Form? mid;

    /// <summary>
    /// Filters the specified message.
    /// </summary>
    /// <param name="m">The message.</param>
    public bool PreFilterMessage(ref Message m)
    {
        // 675 is handled together with mouse moves so that leaving the non-client area also
        // updates the frame.
        if (m.Msg == Win32.WM_MOUSEMOVE || m.Msg == 675) // WM_NCMOUSELEAVE
        {
            var controlUnderCursor = Control.FromChildHandle(WinApi.Win32.WindowFromPoint((WinApi.POINT)Control.MousePosition));
            // Skip hover handling when the cursor is over one of the frame's own windows,
            // otherwise the frame would pick itself as the hovered part and jump.
            if (controlUnderCursor != null && this.GetForms().Contains(controlUnderCursor))
            {
                return false;
            }

            var base2 = controlUnderCursor;
            if (controlUnderCursor is not null)
            {
                // Only raise ControlHovered when the raw control under the cursor changes; on
                // repeat moves over the same control the previously mapped result is reused, so
                // the mapping runs once per control.
                if (this.lastHoveredControl != controlUnderCursor || this.lastHoveredControl == null)
                {
                    var args = new ControlHoveredEventArgs(controlUnderCursor);
                    this.ControlHovered?.Invoke(null, args);
                    controlUnderCursor = args.Control;
                }
                else
                {
                    controlUnderCursor = this.lastControl;
                }
            }

            // Stores the unmapped control, because the comparison above is made against the raw
            // control under the cursor, not the mapped one.
            this.lastHoveredControl = base2;
            // The frame is moved only when the mapped target changes, so several raw controls
            // mapping to one group part keep the frame still.
            if (this.lastControl != controlUnderCursor)
            {
                this.lastControl = controlUnderCursor;
                if (this.lastControl != null)
                {
                    var screenRect = this.lastControl.RectangleToScreen(this.lastControl.ClientRectangle);
                    this.ShowFocusRectangle(screenRect);
                }
                else if (OperatingSystem.IsMacOS())
                {
                    this.HideFocusRectangle();
                }
            }
        }
        else if (m.Msg == Win32.WM_LBUTTONDOWN || m.Msg == Win32.WM_NCLBUTTONDOWN || this.IsParentNotifyLButtonDownMac(m))
        {
            this.HideFocusRectangle();
            if(this.lastControl is not null)
            {
                this.Pick?.Invoke(null, new(this.lastControl));
            }

            return true;
        }
        else if ((m.Msg >= 256 && m.Msg <= 274) || (m.Msg >= 512 && m.Msg <= 525) || m.Msg == 582 || m.Msg == 281)
        {
            this.Exit();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether [is parent notify l button down mac] [the specified m].
    /// </summary>
    /// <param name="m">The m.</param>
    /// <returns><c>true</c> if [is parent notify l button down mac] [the specified m]; otherwise, <c>false</c>.</returns>
    private bool IsParentNotifyLButtonDownMac(Message m)
    {
        // On macOS a click can arrive only as a parent notification whose WParam carries the
        // button message, so that form counts as a click there too.
        return m.Msg == Win32.WM_PARENTNOTIFY && (int)m.WParam == Win32.WM_LBUTTONDOWN && RuntimeInformation.IsOSPlatform(OSPlatform.OSX);
    }

    /// <summary>
    /// Exits this instance.
    /// </summary>
    private void Exit()
    {
        // The frame windows are disposed before ExitNeeded, because the handler removes this
        // filter and the windows would otherwise be left behind.
        this.DisposeFocusRectangle();
        this.ExitNeeded?.Invoke(null, EventArgs.Empty);
    }

    /// <summary>
    /// Shows the focus rectangle.
    /// </summary>
    /// <param name="screenRect">The screen rect.</param>
    private void ShowFocusRectangle(Rectangle screenRect)
    {
        // The frame is made of four borderless windows, each num pixels thick, placed outside the
        // target's client area.
        var default1 = Color.Red;
        int num = 3;

        if (this.borderLeft == null)
        {
            this.borderLeft = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false
            };

            this.borderTop = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false
            };

            this.borderRight = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false
            };

            this.borderBottom = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false
            };
            // The windows are first shown at zero size with the fill colour as transparency key,
            // so they get handles before being placed.
            foreach (var item in this.GetForms())
            {
                item.BackColor = default1;
                item.TransparencyKey = default1;
                item.Size = Size.Empty;
                item.Visible = true;
            }
        }

        // For a 100x40 target at (10,20) with num 3: left is (7,20,3,40), top is (7,17,106,3),
        // right is (110,20,3,40) and bottom is (7,60,106,3), so top and bottom also cover the
        // corners.
        this.borderLeft.Bounds = new Rectangle(screenRect.Left - num, screenRect.Top, num, screenRect.Height);
        this.borderTop!.Bounds = new Rectangle(screenRect.Left - num, screenRect.Top - num, screenRect.Width + 2 * num, num);
        this.borderRight!.Bounds = new Rectangle(screenRect.Right, screenRect.Top, num, screenRect.Height);
        this.borderBottom!.Bounds = new Rectangle(screenRect.Left - num, screenRect.Bottom, screenRect.Width + 2 * num, num);
        if(RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
        {
            if (this.mid == null)
            {
                this.mid = new Form
                {
                    FormBorderStyle = FormBorderStyle.None,
                    ShowInTaskbar = false,
                    BackColor = Color.FromArgb(50, 0, 127, 255),
                    Visible = true
                };
            }

            // The translucent middle window fills exactly the gap between the four borders, which
            // is the target's client rectangle.
            this.mid.Bounds = Rectangle.FromLTRB(
                this.borderLeft.Right,
                this.borderTop.Bottom,
                this.borderRight.Left,
                this.borderBottom.Top);
            // All is used only to set TopMost on every window; each assignment returns true, so it
            // visits them all.
            this.GetForms().All(x => x.TopMost = true);
        }

        foreach (var item in this.GetForms())
        {
            item.BringToFront();
            // Clearing the transparency key makes the red fill visible once the windows are in
            // place.
            item.TransparencyKey = Color.Empty;
            item.Visible = true;
        }
    }

    /// <summary>
    /// Hides the focus rectangle.
    /// </summary>
    private void HideFocusRectangle()
    {
        if (this.borderLeft != null && this.borderLeft.Visible)
        {
            foreach (var item in this.GetForms())
            {
                item.Visible = false;
            }
        }
    }

    /// <summary>
    /// Disposes the focus rectangle.
    /// </summary>
    private void DisposeFocusRectangle()
    {
        this.HideFocusRectangle();
        foreach (var item in this.GetForms())
        {
            item.Dispose();
        }

        // The fields are cleared so that a later ShowFocusRectangle builds new windows instead of
        // using disposed ones.
        this.borderLeft = (this.borderRight = (this.borderBottom = (this.borderTop = null)));
        this.mid = null;
    }

    /// <summary>
    /// Gets the forms.
    /// </summary>
    private IEnumerable<Form> GetForms()
    {
        if (this.borderLeft != null)
        {
            yield return this.borderLeft;
        }

        if (this.borderRight != null)
        {
            yield return this.borderRight;
        }

        if (this.borderBottom != null)
        {
            yield return this.borderBottom;
        }

        if (this.borderTop != null)
        {
            yield return this.borderTop;
        }

        if (this.mid != null)
        {
            yield return this.mid;
        }
    }

    /// <seealso cref="System.EventArgs" />
    public class ControlHoveredEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the control.
        /// </summary>
        /// <value>
        /// The control.
        /// </value>
        public Control Control { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlHoveredEventArgs"/> class.
        /// </summary>
        /// <param name="control">The control.</param>
        public ControlHoveredEventArgs(Control control)
        {
            this.Control = control;
        }
    }

    /// <summary>
    /// The frame windows never take activation and let mouse input pass through, so hovering and
    /// clicking still reach the window beneath.
    /// </summary>
    private class Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        /// <returns>A <see cref="T:System.Windows.Forms.CreateParams" /> that contains the required creation parameters when the handle to the control is created.</returns>
        protected override CreateParams CreateParams
        {
            get
            {
                var ret = base.CreateParams;
                ret.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                ret.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                return ret;
            }
        }
    }
}
