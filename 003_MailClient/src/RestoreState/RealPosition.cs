/*
 * Saves and restores a form's window placement, and the location, size and splitter settings of
 * chosen child controls, through the program's settings store. It works as a designer extender
 * that adds RestoreLocation and RestoreSplitter properties to controls. The designer sets Parent
 * and the extender values, then EndInit hooks the form's Load event. The Load handler applies
 * saved values through FormProperties and ControlProperties and hooks Closed, whose handler writes
 * the current values back. Keys are built from SettingsPath, a backslash, the control's Name and a
 * value name, so loading and saving must see the same path.
 */
using MailClient.Common.UI;
using MailClient.ErrorReporter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace MailClient.RestoreState
{
    /*
    * Specify controls' positions to be restored by setting RestoreLocation to true.
    */
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof (RealPosition))]
    [ProvideProperty("RestoreSplitter", typeof (SplitContainer))]
    [ProvideProperty("RestoreLocation", typeof (Control))]
    public class RealPosition : Component, IExtenderProvider, ISupportInitialize
    {
        /// <summary>
        /// Gains a trailing backslash in the Load handler, so keys written on close use the same
        /// prefix loading read; e.g. "RestoreState.RealPosition" becomes
        /// "RestoreState.RealPosition\" and a form named Form1 uses
        /// "RestoreState.RealPosition\Form1.Left".
        /// </summary>
        private string settingsPath;
        private Form parentForm; // Form we are extending
        /// <summary>
        /// Created lazily on the first get or set of RestoreLocation for a Form; while it is null,
        /// GetRestoreBounds returns Rectangle.Empty.
        /// </summary>
        private FormProperties formProperties; // Form's properties

        /// <summary>
        /// Holds an entry for every non-Form control whose extender properties were read or
        /// written; each entry is loaded on form load and saved on close.
        /// </summary>
        private readonly Dictionary<Control, ControlProperties> properties;
        private bool saveWindowState;
        /// <summary>
        /// Counts completed saves so the Closed handler writes settings at most once.
        /// </summary>
        private int savedTimes;
        private bool saveSize = true;

        private bool restoreState = true;

        public RealPosition()
        {
            settingsPath = "RestoreState.RealPosition";
            properties = new Dictionary<Control, ControlProperties>();
        }

        public RealPosition(IContainer parent)
            : this()
        {
            parent.Add(this);

            InitializeComponent();
        }

        [Category("RealPosition")]
        [DefaultValue("RestoreState.RealPosition")]
        [Description("Database setting path to store controls' positions")]
        public string SettingsPath
        {
            get
            {
                return settingsPath;
            }

            set
            {
                settingsPath = value;
            }
        }

        [Category("RealPosition")]
        [DefaultValue(true)]
        [Description("Specifies whether control size should be saved")]
        public bool SaveSize
        {
            get
            {
                return saveSize;
            }

            set
            {
                saveSize = value;
            }
        }

        [Category("RealPosition")]
        [DefaultValue(false)]
        [Description("Specifies whether control state should be saved")]
        public bool SaveWindowState
        {
            get
            {
                return saveWindowState;
            }

            set
            {
                saveWindowState = value;
            }
        }

        [DefaultValue(true)]
        public bool RestoreState
        {
            get
            {
                return restoreState;
            }

            set
            {
                restoreState = value;
            }
        }

        [DefaultValue(false)]
        public bool ShowWithoutActivation { get; set; }

        [Browsable(false)]
        public Form Parent
        {
            get
            {
                return parentForm;
            }

            set
            {
                // Once a form is set, any further assignment outside the designer throws,
                // including assigning null.
                if (!DesignMode && parentForm != null)
                {
                    // Set your parent at creation time instead of trying to reassign it afterward.
                    throw new InvalidOperationException();
                }

                parentForm = value;
            }
        }

        /// <summary>
        /// Returns the entry for a control, creating and storing one when missing, so even a
        /// designer read through GetRestoreLocation or ShouldSerializeRestoreLocation registers the
        /// control for loading and saving.
        /// </summary>
        private ControlProperties this[Control key]
        {
            get
            {
                ControlProperties ret;
                if (properties.TryGetValue(key, out ret)) return ret;

                ret = new ControlProperties(key);
                properties[key] = ret;
                return ret;
            }
        }

        #region IExtenderProvider Members

        [Description("Save and restore Control's position and size")]
        [Category("RealPosition")]
        public bool GetRestoreLocation(Control c)
        {
            // Forms keep their flag in the single formProperties object rather than in the
            // dictionary; the first Form passed here becomes the form that object wraps.
            if (c is Form)
            {
                if (formProperties == null) formProperties = new FormProperties((Form)c);
                return formProperties.restoreLocation;
            }
            return this[c].restoreLocation;
        }

        public void SetRestoreLocation(Control c, bool val)
        {
            if (c is Form)
            {
                if (formProperties == null) formProperties = new FormProperties((Form)c);

                formProperties.restoreLocation = val;
            }
            else
            {
                this[c].restoreLocation = val;
            }
        }

        /// <summary>
        /// The designer calls this to decide whether to write the value into generated code; only
        /// true values are written, which matches reading false as the default.
        /// </summary>
        private bool ShouldSerializeRestoreLocation(Control c)
        {
            if (c is Form)
            {
                if (formProperties != null && formProperties.restoreLocation) return true;
            }
            else
            {
                if (this[c].restoreLocation) return true;
            }
            return false;
        }

        private void ResetRestoreLocation(Control c)
        {
            // Only a Form's flag is cleared; entries for other controls keep their value.
            if (c is Form && formProperties != null) formProperties.restoreLocation = false;
        }

        [Description("Save and restore Splitter's position")]
        [Category("RealPosition")]
        public bool GetRestoreSplitter(SplitContainer c)
        {
            return this[c].restoreSplitter;
        }

        public void SetRestoreSplitter(SplitContainer c, bool val)
        {
            this[c].restoreSplitter = val;
        }

        private bool ShouldSerializeRestoreSplitter(SplitContainer c)
        {
            return this[c].restoreSplitter;
        }

        private void ResetRestoreLocation(SplitContainer c)
        {
        }

        #endregion

        /// <summary>
        /// Reads the saved normal-position rectangle without waiting for the Load event. The
        /// component's options are copied in first because FormProperties.Load reads them, and
        /// passing doNotSet as true lets saved BoundsWidth and BoundsHeight resize the form. With
        /// restoreLocation false the placement is never filled and keeps its default value.
        /// </summary>
        public Rectangle GetRestoreBounds()
        {
            if (formProperties == null) return Rectangle.Empty;

            formProperties.saveSize = saveSize;
            formProperties.saveWindowState = saveWindowState;
            formProperties.restoreState = restoreState;
            // The backslash is added only for this call, leaving the field unchanged for the Load
            // handler.
            formProperties.Load(settingsPath + "\\", true);

            var placement = formProperties.Placement;
            return placement.rcNormalPosition.ToRectangle();
        }
        
        private void parentForm_Closed(object sender, EventArgs e)
        {
            try
            {
                // A later Closed event returns at once, so values are not written a second time.
                if (savedTimes != 0)
                    return;

                if (formProperties != null)
                    formProperties.Save(settingsPath);

                foreach (var p in properties.Values)
                {
                    p.Save(settingsPath);
                }

                savedTimes++;
            }
            catch (ObjectDisposedException ex)
            {
                ex.Data["Name"] = parentForm?.Name;
                ex.Data["Type"] = parentForm?.GetType().ToString();
                ex.Data["Times"] = savedTimes.ToString();
                ex.Data["Disposed"] = parentForm?.IsDisposed.ToString();

                if (savedTimes > 0)
                    Program.ErrorReporterFactory.Create().ReportException(ex, ReporterMode.Silent);
                else
                    throw;
            }
        }

        private void parentForm_Load(object sender, EventArgs e)
        {
            // Closed is hooked only here, so saving happens only for a form that reached its Load
            // event.
            parentForm.Closed += parentForm_Closed;

            // Any exception inside this block ends restoring at that point and is discarded,
            // leaving whatever values were already applied.
            try
            {
                // FormProperties.Load reads these copies, so they must be set before it runs.
                formProperties.saveSize = saveSize;
                formProperties.saveWindowState = saveWindowState;
                formProperties.restoreState = restoreState;
                formProperties.showWithoutActivation = ShowWithoutActivation;

                // Appended once per Load event, turning the field into the full key prefix used
                // both by the loads below and by the later Save calls.
                settingsPath += "\\";
                // In design mode the form's own placement is not read, but the child controls
                // below still are.
                if (!CommonUIUtils.DesignMode)
                    formProperties.Load(settingsPath);
                // Layout of the whole form tree is suspended while child sizes and locations are
                // applied, then resumed without an immediate layout pass before the window
                // placement is applied.
                formProperties.SuspendLayoutAll();
                foreach (var p in properties.Values)
                {
                    p.Load(settingsPath);
                }
                formProperties.ResumeLayoutAll(false);
                // Applies the placement built by FormProperties.Load to the form's window handle.
                formProperties.SetState();
            }
            catch (Exception)
            {
            }
        }

        #region IExtenderProvider Members

        bool IExtenderProvider.CanExtend(object o)
        {
            // Every control can carry RestoreLocation; RestoreSplitter is limited to
            // SplitContainer by its ProvideProperty type.
            if (o is Control) return true;
            return false;
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Holds the options and the WINDOWPLACEMENT for the one extended form, builds that
        /// placement from settings, applies it with SetWindowPlacement, and on save reads it back
        /// with GetWindowPlacement.
        /// </summary>
        private class FormProperties
        {
            public bool restoreLocation;
            public bool saveSize;
            public bool saveWindowState;
            public bool restoreState;
            public bool showWithoutActivation;

            private readonly Form form;
            private WinApi.WINDOWPLACEMENT placement;
            /// <summary>
            /// AutoSize values of ToolStrips inside ToolStripPanels, recorded while layout is
            /// suspended so resuming can put them back.
            /// </summary>
            private readonly Dictionary<ToolStrip, bool> autosizeCache;

            public WinApi.WINDOWPLACEMENT Placement
            {
                get
                {
                    return placement;
                }
            }

            public FormProperties(Form form)
            {
                this.form = form;
                autosizeCache = new Dictionary<ToolStrip, bool>();
            }

            /// <summary>
            /// Builds the placement from stored keys only when restoreLocation is set; otherwise
            /// placement keeps its earlier value. Each part falls back to the form's current values
            /// when its keys are missing.
            /// </summary>
            public void Load(string settingsPath, bool doNotSet = false)
            {
                string prefix = settingsPath + form.Name + ".";
                if (restoreLocation)
                {
                    placement = new WinApi.WINDOWPLACEMENT();
                    // Win32 requires length to hold the structure size before the structure is
                    // passed to the placement calls.
                    placement.length = Marshal.SizeOf(typeof (WinApi.WINDOWPLACEMENT));
                    int left;
                    int top;

                    var settings = Program.Settings;
                    // Flag 2 is WPF_RESTORETOMAXIMIZED, so a minimized window restored from this
                    // placement comes back maximized.
                    placement.flags = settings.GetDynamicKeyBoolValue(prefix + "RestoreToMaximize", false) ? 2 : 0;

                    int width;
                    int height;
                    // Both saved dimensions must exist, and the form is resized here only on the
                    // doNotSet call path.
                    if (saveSize && doNotSet && settings.TryGetDynamicKeyIntValue(prefix + "BoundsWidth", out width) && settings.TryGetDynamicKeyIntValue(prefix + "BoundsHeight", out height))
                    {
                        var s = Screen.FromRectangle(new Rectangle(form.Location, new Size(width, height)));
                        // The saved size is capped to the working area of its screen; e.g. a saved
                        // 2000x1200 on a 1920x1040 working area becomes 1920x1040.
                        Size newBounds = new Size(Math.Min(s.WorkingArea.Width, width), Math.Min(s.WorkingArea.Height, height));

                        float scaleFactorWidth;
                        if (settings.TryGetDynamicKeyFloatValue(prefix + "ScaleFactor", out scaleFactorWidth) && form.GetScaleMode() != AutoScaleMode.None)
                        {
                            // The ratio of the form's current scale factor to the saved one
                            // rescales the size; e.g. current 1.5 over saved 1.0 passes a factor
                            // of 1.5 for both width and height.
                            float widthFactor = form.GetScaleFactor().Width / scaleFactorWidth;
                            newBounds = ScaleUtils.Scale(new SizeF(widthFactor, widthFactor), newBounds);
                        }

                        form.Size = newBounds;
                    }

                    int left_r;
                    int top_r;
                    // All four edges must be present; if any is missing, the form's present bounds
                    // are used instead.
                    if (settings.TryGetDynamicKeyIntValue(prefix + "Left", out left) &&
                        settings.TryGetDynamicKeyIntValue(prefix + "Top", out top) &&
                        settings.TryGetDynamicKeyIntValue(prefix + "Right", out left_r) &&
                        settings.TryGetDynamicKeyIntValue(prefix + "Bottom", out top_r))
                    {
                        Size boundsSize;
                        if (saveSize)
                            boundsSize = new Size(left_r - left, top_r - top);
                        else
                            boundsSize = form.Size;
                        
                        var s = Screen.FromRectangle(new Rectangle(left, top, boundsSize.Width, boundsSize.Height));
                        float scaleFactorWidth;
                        if (saveSize && settings.TryGetDynamicKeyFloatValue(prefix + "ScaleFactor", out scaleFactorWidth) && form.GetScaleMode() != AutoScaleMode.None)
                        {
                            // Here the factor comes from the screen the rectangle falls on rather
                            // than from the form, so sizing follows the monitor the window will
                            // appear on.
                            float widthFactor = s.GetScaleFactor().Width / scaleFactorWidth;
                            boundsSize = ScaleUtils.Scale(new SizeF(widthFactor, widthFactor), boundsSize);
                        }

                        Size newBounds = new Size(Math.Min(s.WorkingArea.Width, boundsSize.Width), Math.Min(s.WorkingArea.Height, boundsSize.Height));
                        // The left edge is pulled back so the right side fits the working area,
                        // but not past the screen's left bound; e.g. left 1800 and width 400 with
                        // working-area right 1920 and screen X 0 give 1520. The top is clamped the
                        // same way against the bottom.
                        Point adjusted = new Point(Math.Max(s.Bounds.X, Math.Min(s.WorkingArea.Right - newBounds.Width, left)), Math.Max(s.Bounds.Y, Math.Min(s.WorkingArea.Bottom - newBounds.Height, top)));
                        placement.rcNormalPosition = new WinApi.RECT(adjusted.X, 
                            adjusted.Y, 
                            adjusted.X + newBounds.Width, 
                            adjusted.Y + newBounds.Height);
                    }
                    else
                    {
                        if (form.WindowState == FormWindowState.Normal)
                            placement.rcNormalPosition = new WinApi.RECT(form.Bounds);
                        else
                            placement.rcNormalPosition = new WinApi.RECT(form.RestoreBounds);
                    }

                    int maxLeft;
                    int maxTop;
                    if (settings.TryGetDynamicKeyIntValue(prefix + "MaximizeLeft", out maxLeft) &&
                        settings.TryGetDynamicKeyIntValue(prefix + "MaximizeTop", out maxTop))
                    {
                        // The saved maximized position is kept on the screen containing that
                        // point, limited between the screen's origin and its working-area width
                        // and height.
                        var screen = Screen.FromPoint(new Point(maxLeft, maxTop));
                        Point adjusted = new Point(Math.Max(screen.Bounds.X, Math.Min(screen.WorkingArea.Width, maxLeft)), Math.Max(screen.Bounds.Y, Math.Min(screen.WorkingArea.Height, maxTop)));
                        placement.ptMaxPosition = adjusted;
                    }
                    else
                    {
                        placement.ptMaxPosition = form.Location;
                    }

                    if (restoreState)
                    {
                        int i;
                        if (settings.TryGetDynamicKeyIntValue(prefix + "WindowStateNative", out i))
                        {
                            // showCmd holds Win32 ShowWindow values; with no stored value, 1
                            // (SW_SHOWNORMAL) is used.
                            placement.showCmd = i;
                        }
                        else
                        {
                            placement.showCmd = 1;
                        }
                    }
                    else
                    {
                        // FormWindowState Normal, Minimized and Maximized are 0, 1 and 2, so
                        // adding one gives SW_SHOWNORMAL, SW_SHOWMINIMIZED and SW_SHOWMAXIMIZED.
                        placement.showCmd = ((int)form.WindowState) + 1;
                    }

                    // Only the normal and minimized commands are swapped for non-activating ones;
                    // a maximized command stays as it is.
                    if (showWithoutActivation)
                    {
                        if (placement.showCmd == 2)
                        {
                            placement.showCmd = 7; // SW_SHOWMINNOACTIVE
                        }
                        else if (placement.showCmd == 1)
                        {
                            placement.showCmd = 4; // SW_SHOWNOACTIVATE
                        }
                    }

                    // For a top-level form with SaveWindowState, a show command passed by the
                    // process that started this one overrides the stored state, unless it asks for
                    // a plain normal show.
                    if (form.TopLevel && saveWindowState && Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        WinApi.STARTUPINFO startupInfo = new WinApi.STARTUPINFO();
                        startupInfo.cb = Marshal.SizeOf(typeof (WinApi.STARTUPINFO));
                        WinApi.Win32.GetStartupInfo(startupInfo);
                        if ((startupInfo.dwFlags & 1) == 1 && startupInfo.wShowWindow != 1) // STARTF_USESHOWWINDOW
                            placement.showCmd = startupInfo.wShowWindow;
                    }

                    // try positioning new window, if exactly the right edge of the parent window - move as cascade
                    if (placement.showCmd == 1)
                    {                               
                        // Only other open forms of exactly the same type count as siblings.
                        var siblings = Application.OpenForms.Cast<Form>()
                            .Where(f => f != form && f.GetType() == form.GetType()).ToList();

                        var repeat = false;

                        var currentBounds =  placement.rcNormalPosition.ToRectangle();
                        var screen = Screen.FromRectangle(currentBounds);
                        
                        do
                        {
                            repeat = false;
                            // Each match moves the rectangle 20 pixels right and down, wrapping to
                            // the working area's top or left edge past the bottom or right, and
                            // drops that sibling so it cannot match again; passes repeat until one
                            // finds no match. E.g. siblings at (100,100) and (120,120) move a new
                            // window from (100,100) to (140,140).
                            for (var i = 0; i < siblings.Count; i++)
                            {
                                if (siblings[i].Location == currentBounds.Location)
                                {
                                    repeat = true;
                                 
                                    currentBounds.Offset(new Point(20, 20));
                                    if(currentBounds.Bottom > screen.WorkingArea.Bottom)
                                        currentBounds.Y = screen.WorkingArea.Top;

                                    if (currentBounds.Right > screen.WorkingArea.Right)
                                        currentBounds.X = screen.WorkingArea.Left;

                                    siblings.RemoveAt(i);
                                }
                            }
                        } while (repeat);

                        placement.rcNormalPosition = new WinApi.RECT(currentBounds);
                    }
                }
            }

            /// <summary>
            /// Reads the live placement from the window handle and writes it under the same prefix
            /// Load reads.
            /// </summary>
            public void Save(string settingsPath)
            {
                string prefix = settingsPath + form.Name + ".";
                if (restoreLocation)
                {
                    WinApi.WINDOWPLACEMENT placementCurrent = new WinApi.WINDOWPLACEMENT();
                    placementCurrent.length = Marshal.SizeOf(typeof (WinApi.WINDOWPLACEMENT));
                    WinApi.Win32.GetWindowPlacement(form.Handle, ref placementCurrent);

                    var settings = Program.Settings;
                    settings.SetDynamicKeyIntValue(prefix + "MaximizeLeft", placementCurrent.ptMaxPosition.X);
                    settings.SetDynamicKeyIntValue(prefix + "MaximizeTop", placementCurrent.ptMaxPosition.Y);
                    // A normally shown window stores its DesktopBounds; otherwise the placement's
                    // normal rectangle is stored, so a minimized or maximized window is later
                    // restored to its earlier normal size.
                    if (placementCurrent.showCmd == 1)
                    {
                        settings.SetDynamicKeyIntValue(prefix + "Left", form.DesktopBounds.Left);
                        settings.SetDynamicKeyIntValue(prefix + "Top", form.DesktopBounds.Top);
                        settings.SetDynamicKeyIntValue(prefix + "Right", form.DesktopBounds.Right);
                        settings.SetDynamicKeyIntValue(prefix + "Bottom", form.DesktopBounds.Bottom);
                    }
                    else
                    {
                        settings.SetDynamicKeyIntValue(prefix + "Left", placementCurrent.rcNormalPosition.left);
                        settings.SetDynamicKeyIntValue(prefix + "Top", placementCurrent.rcNormalPosition.top);
                        settings.SetDynamicKeyIntValue(prefix + "Right", placementCurrent.rcNormalPosition.right);
                        settings.SetDynamicKeyIntValue(prefix + "Bottom", placementCurrent.rcNormalPosition.bottom);
                    }

                    // The raw show command is kept so a later load with restoreState can bring
                    // back minimized or maximized state.
                    settings.SetDynamicKeyIntValue(prefix + "WindowStateNative", placementCurrent.showCmd);
                    // Stored so a later load can compute the ratio between the scale factor at
                    // that time and now.
                    settings.SetDynamicKeyFloatValue(prefix + "ScaleFactor", form.GetScaleFactor().Width);
                    
                    if (saveSize)
                    {
                        settings.SetDynamicKeyIntValue(prefix + "BoundsWidth", form.Bounds.Width);
                        settings.SetDynamicKeyIntValue(prefix + "BoundsHeight", form.Bounds.Height);
                    }
                }
            }

            public void SetState()
            {
                WinApi.Win32.SetWindowPlacement(form.Handle, ref placement);
                WinApi.Win32.SetWindowPlacement(form.Handle, ref placement);
            }

            public void PerformLayoutAll()
            {
                layoutRecursive(form);
            }

            /// <summary>
            /// Each control is laid out both before and after its children, so its second pass runs
            /// after the children have been laid out.
            /// </summary>
            protected void layoutRecursive(Control control)
            {
                control.PerformLayout();
                foreach (Control c in control.Controls)
                {
                    layoutRecursive(c);
                }

                control.PerformLayout();
            }

            public void SuspendLayoutAll()
            {
                suspendRecursive(form);
            }

            /// <summary>
            /// ToolStrips directly inside a ToolStripPanel get AutoSize turned off while suspended;
            /// resumeRecursive reads the same cache keys back, so it must run after this on the
            /// same tree.
            /// </summary>
            protected void suspendRecursive(Control control)
            {
                control.SuspendLayout();
                var replace = control is ToolStripPanel;
                foreach (Control c in control.Controls)
                {
                    suspendRecursive(c);
                    if (replace)
                    {
                        if (c is ToolStrip t)
                        {
                            autosizeCache.Add(t, t.AutoSize);
                            t.AutoSize = false;
                        }
                    }
                }
            }

            public void ResumeLayoutAll(bool performLayout)
            {
                resumeRecursive(form, performLayout);
            }

            protected void resumeRecursive(Control control, bool performLayout)
            {
                // Each ToolStrip gets its cached AutoSize back after its panel resumes and before
                // its own subtree resumes.
                if (control is ToolStripPanel)
                {
                    control.ResumeLayout(performLayout);
                    foreach (Control c in control.Controls)
                    {
                        if (c is ToolStrip t) t.AutoSize = autosizeCache[t];
                        resumeRecursive(c, performLayout);
                    }
                }
                else
                {
                    control.ResumeLayout(performLayout);
                    foreach (Control c in control.Controls)
                    {
                        resumeRecursive(c, performLayout);
                    }
                }
            }
        }

        /// <summary>
        /// Saved layout for one non-Form control, keyed by its Name under the settings prefix.
        /// </summary>
        private class ControlProperties
        {
            private readonly Control control;
            /// <summary>
            /// Save writes position and size only when these flags show the control moved or
            /// resized since its Load.
            /// </summary>
            bool wasResized;
            bool wasMoved;
            public bool restoreLocation;
            public bool restoreSplitter;

            public ControlProperties(Control control)
            {
                this.control = control;
            }

            /// <summary>
            /// Suspends the control before its parent; ResumeLayout reverses that order and resumes
            /// without a layout pass.
            /// </summary>
            public void SuspendLayout()
            {
                control.SuspendLayout();
                if (control.Parent != null) control.Parent.SuspendLayout();
            }

            public void ResumeLayout()
            {
                if (control.Parent != null) control.Parent.ResumeLayout(false);
                control.ResumeLayout(false);
            }

            /// <summary>
            /// Size is applied before location, and each pair is applied only when both of its keys
            /// are present.
            /// </summary>
            public virtual void Load(string settingsPath)
            {
                int left;
                int top;
                string prefix = settingsPath + control.Name + ".";

                var settings = Program.Settings;
                int width;
                int height;
                if (settings.TryGetDynamicKeyIntValue(prefix + "Width", out width) && settings.TryGetDynamicKeyIntValue(prefix + "Height", out height))
                {
                    control.Size = new Size(width, height);
                }

                if (settings.TryGetDynamicKeyIntValue(prefix + "Left", out left) && settings.TryGetDynamicKeyIntValue(prefix + "Top", out top))
                {
                    // Does not break layouting
                    if (control.Parent is ToolStripPanel p &&
                        control is ToolStrip t)
                    {
                        p.Controls.Remove(t);
                        t.Location = new Point(left, top);
                        p.Controls.Add(t);
                    }
                    else
                    {
                        control.Location = new Point(left, top);
                    }
                }

                var c = control as SplitContainer;
                if (c != null && restoreSplitter)
                {
                    int orientation;
                    // Orientation is set before the distance because the splitter distance is
                    // measured along the orientation's axis.
                    if (settings.TryGetDynamicKeyIntValue(prefix + "Orientation", out orientation))
                        c.Orientation = (Orientation) orientation;

                    int distance;
                    if (settings.TryGetDynamicKeyIntValue(prefix + "SplitterDistanceRaw", out distance))
                        c.SplitterDistance = distance;
                }

                // Hooked only after restoring, so the values just applied do not mark the control
                // as moved or resized.
                control.Move += control_Move;
                control.SizeChanged += control_Resize;
            }

            public virtual void Save(string settingsPath)
            {
                string prefix = settingsPath + control.Name + ".";

                var settings = Program.Settings;

                if (wasMoved)
                {
                    settings.SetDynamicKeyIntValue(prefix + "Left", control.Bounds.Left);
                    settings.SetDynamicKeyIntValue(prefix + "Top", control.Bounds.Top);
                }
                if (wasResized)
                {
                    settings.SetDynamicKeyIntValue(prefix + "Width", control.Bounds.Width);
                    settings.SetDynamicKeyIntValue(prefix + "Height", control.Bounds.Height);
                }
                
                var c = control as SplitContainer;
                if (c != null && restoreSplitter)
                {
                    // Splitter distance and orientation are written on every save while
                    // restoreSplitter is set, whether or not they changed.
                    settings.SetDynamicKeyIntValue(prefix + "SplitterDistanceRaw", c.SplitterDistance);
                    settings.SetDynamicKeyIntValue(prefix + "Orientation", (int)c.Orientation);
                }
            }

            private void control_Resize(object sender, EventArgs e)
            {
                wasResized = true;
            }

            private void control_Move(object sender, EventArgs e)
            {
                wasMoved = true;
            }
        }

        #endregion

        private void InitializeComponent()
        {
        }

        #region ISupportInitialize Members

        public void BeginInit()
        {
        }

        /// <summary>
        /// Load is hooked only when the designer set Parent before EndInit; without a parent,
        /// nothing is loaded or saved.
        /// </summary>
        public void EndInit()
        {
            if (parentForm != null)
            {
                parentForm.Load += parentForm_Load;
            }
        }

        #endregion
    }
}
