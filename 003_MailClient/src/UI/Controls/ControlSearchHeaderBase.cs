/*
 * A search header that hosts one search text box inside a rounded, pill-shaped frame which it
 * paints itself. Most public properties pass straight through to the inner box. The box's filter,
 * clear, focus and key events are forwarded as this control's own events, and each one triggers a
 * repaint. The border pen is picked from the filter and focus state of the box. The three pens are
 * rebuilt from the active theme whenever the theme changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Themes;
using MailClient.UI.Controls.TextBox;

namespace MailClient.UI.Controls
{
    public class ControlSearchHeaderBase : PreferredSizeUserControl
    {
        /// <summary>
        /// Border pen for the idle state. It is null in design mode, where OnPaint falls back to a
        /// stock pen.
        /// </summary>
        protected Pen borderPen;

        /// <summary>
        /// Border pen used while the inner box holds focus and no filter is active.
        /// </summary>
        protected Pen borderPenFocused;

        /// <summary>
        /// Border pen used while a filter is applied. It takes priority over the focused pen.
        /// </summary>
        protected Pen borderPenSearch;

        private ControlSearchTextBox controlSearchTextBox;

        /// <summary>
        /// Raised when Escape is pressed in the box, after the filter has been cleared. The sender
        /// is the inner text box, not this header.
        /// </summary>
        public event EventHandler Cancelled;

        [DefaultValue(false)]
        public bool AutoSearch
        {
            get
            {
                return controlSearchTextBox.AutoSearch;
            }
            set
            {
                // Assigns only on a real change, so the box sees no redundant writes.
                if (controlSearchTextBox.AutoSearch != value)
                {
                    controlSearchTextBox.AutoSearch = value;
                }
            }
        }

        [DefaultValue(true)]
        public bool AllowSuggestions
        {
            get
            {
                return controlSearchTextBox.AllowSuggestions;
            }
            set
            {
                if (controlSearchTextBox.AllowSuggestions != value)
                {
                    controlSearchTextBox.AllowSuggestions = value;
                }
            }
        }

        public override string Text
        {
            get
            {
                // Text can be read before the constructor has assigned the inner box, so a null
                // box yields an empty string.
                if (controlSearchTextBox == null)
                {
                    return string.Empty;
                }
                return controlSearchTextBox.Text;
            }
            [param: AllowNull]
            set
            {
                controlSearchTextBox.Text = value;
                // After new text is set, the box is scrolled to the end so the tail of a long
                // query stays visible.
                controlSearchTextBox.ScrollToEnd(true);
            }
        }

        [DefaultValue("")]
        [Localizable(true)]
        public string PlaceholderText
        {
            get
            {
                return controlSearchTextBox.PlaceholderText;
            }
            set
            {
                controlSearchTextBox.PlaceholderText = value;
            }
        }

        [DefaultValue("")]
        [Localizable(true)]
        public string SearchPlaceholderText
        {
            get
            {
                return controlSearchTextBox.SearchString;
            }
            set
            {
                controlSearchTextBox.SearchString = value;
            }
        }

        [DefaultValue(false)]
        public bool IsFiltered
        {
            get
            {
                return controlSearchTextBox.IsFiltered;
            }
            set
            {
                controlSearchTextBox.IsFiltered = value;
            }
        }

        [DefaultValue(true)]
        public bool StoreHistory
        {
            get
            {
                return controlSearchTextBox.StoreHistory;
            }
            set
            {
                controlSearchTextBox.StoreHistory = value;
            }
        }

        protected override Padding DefaultPadding => new Padding(0, 3, 0, 3);

        public IEnumerable<string> History => controlSearchTextBox.History;

        public ControlSearchTextBox SearchTextBox => controlSearchTextBox;

        public event EventHandler FilterChanged;

        protected virtual void OnFilterChanged(EventArgs e)
        {
            if (FilterChanged != null)
            {
                FilterChanged(this, e);
            }
        }

        public event EventHandler FilterClear;

        /// <summary>
        /// Raised with the FilterClearEventArgs received from the box, passed on as plain
        /// EventArgs.
        /// </summary>
        protected virtual void OnFilterClear(EventArgs e)
        {
            if (FilterClear != null)
            {
                FilterClear(this, e);
            }
        }

        public ControlSearchHeaderBase()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.Selectable, true);
            SuspendLayout();

            // CreateSearchTextBox is virtual and runs inside the base constructor, so a subclass
            // override executes before the subclass constructor body.
            controlSearchTextBox = CreateSearchTextBox();
            Controls.Add(controlSearchTextBox);

            controlSearchTextBox.MaxEntries = 20;

            ResumeLayout();

            // The theme subscription exists only outside design mode. Dispose removes it under the
            // same condition.
            if (!UIUtils.DesignMode)
            {
                ThemeManager.Instance.ThemeChanged += Instance_ThemeChanged;
                initColors();
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The box's event handlers are attached here, at load time. Events the box raises
            // before OnLoad are not forwarded.
            SetupSearchTextBox(controlSearchTextBox);
        }

        /// <summary>
        /// Override to supply a derived search box. It is called once, from the constructor.
        /// </summary>
        protected virtual ControlSearchTextBox CreateSearchTextBox()
        {
            return new ControlSearchTextBox();
        }

        protected virtual void SetupSearchTextBox(ControlSearchTextBox box)
        {
            box.AccessibleName = "Search";
            box.AllowRoundedCorners = false;
            box.AutoselectSuggestion = false;
            box.BorderStyle = BorderStyle.None;
            box.DontShowContextMenuIfMouseOutOfPadding = true;
            box.Name = nameof(controlSearchTextBox);
            // Mail is applied only when the type is still Unknown, so a type chosen earlier (for
            // example by a subclass) is kept.
            if (box.SearchedItemType == MailClient.Storage.Application.ItemType.Unknown)
            {
                box.SearchedItemType = MailClient.Storage.Application.ItemType.Mail;
            }
            box.FilterChanged += controlSearchTextBox_FilterChanged;
            box.FilterClear += controlSearchTextBox_FilterClear;
            box.Enter += controlSearchTextBox_Enter;
            box.KeyDown += controlSearchTextBox_KeyDown;
            box.Leave += controlSearchTextBox_Leave;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !UIUtils.DesignMode)
            {
                MailClient.Common.UI.Themes.ThemeManager.Instance.ThemeChanged -= Instance_ThemeChanged;
            }
            base.Dispose(disposing);
        }

        public void ClearFilter()
        {
            // Clearing the flag on the box also switches the border back to the normal or focused
            // pen on the next paint.
            controlSearchTextBox.IsFiltered = false;
        }

        public void SetSearchedText(string str)
        {
            Text = str;
            // Marking the box filtered makes OnPaint choose the search border pen.
            controlSearchTextBox.IsFiltered = true;
        }

        public void AddCurrentTextToHistory()
        {
            controlSearchTextBox.AddToHistory();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutBox();
        }

        /// <summary>
        /// Leaves half the box height plus one pixel on each side for the rounded ends of the
        /// frame. Example: box height 20, width 200, zero horizontal padding gives Left 11 and
        /// Width 200 - 22 = 178.
        /// </summary>
        protected virtual void LayoutBox()
        {
            controlSearchTextBox.Top = base.Padding.Top;
            controlSearchTextBox.Left = controlSearchTextBox.Height / 2 + 1 + Padding.Left;
            controlSearchTextBox.Width = Width - 2 * (controlSearchTextBox.Height / 2 + 1) - Padding.Horizontal;
        }

        protected override Size GetPreferredSizeInternal(Size proposedSize)
        {
            // Only the height is preferred: box height plus vertical padding, which is 20 + 6 with
            // the default padding.
            return new(Width, controlSearchTextBox.Height + base.Padding.Vertical);
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            Rectangle rect = GetRoundRect();

            Pen pen;
            // Pen priority: design mode uses dark gray; otherwise filtered beats focused, and
            // focused beats idle.
            if (UIUtils.DesignMode)
            {
                pen = Pens.DarkGray;
            }
            else
            {
                pen = borderPen;
                if (controlSearchTextBox.IsFiltered)
                {
                    pen = borderPenSearch;
                }
                else if (controlSearchTextBox.ContainsFocus)
                {
                    pen = borderPenFocused;
                }
            }
            // The corner radius is half the rectangle height, which makes the ends fully round.
            ExtendedGraphics.DrawRoundRectangle(e.Graphics, pen, rect.X, rect.Y, rect.Width, rect.Height, rect.Height / 2);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle rect = GetRoundRect();

            // Fills the same rounded shape with the box's blended back color, so the area around
            // the borderless box matches it.
            using (Brush b = new SolidBrush(CommonPaintUtils.BlendedBackColor(controlSearchTextBox)))
            {
                ExtendedGraphics.FillRoundRectangle(e.Graphics, b, rect.X, rect.Y, rect.Width, rect.Height, rect.Height / 2);
            }
        }

        /// <summary>
        /// Frame around the box, widened by half its height on each side and clamped to the control
        /// width minus 2. Continuing the LayoutBox example with Top 3: X = 11 - 10 = 1, Y = 2,
        /// Width = min(198, 198) = 198, Height 21.
        /// </summary>
        protected virtual Rectangle GetRoundRect()
        {
            return new(
                controlSearchTextBox.Left - controlSearchTextBox.Height / 2,
                controlSearchTextBox.Top - 1,
                Math.Min(Bounds.Width - 2, controlSearchTextBox.Width + controlSearchTextBox.Height),
                controlSearchTextBox.Height + 1
            );
        }

        private void initColors()
        {
            // Each old pen is disposed before it is replaced, so repeated theme changes do not
            // leak GDI pens.
            IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
            if (borderPen != null)
            {
                borderPen.Dispose();
            }
            borderPen = new Pen(theme.UnfocusedInputControlBorder);

            if (borderPenSearch != null)
            {
                borderPenSearch.Dispose();
            }
            borderPenSearch = new Pen(theme.SearchBoxActiveBorderColor);

            if (borderPenFocused != null)
            {
                borderPenFocused.Dispose();
            }
            borderPenFocused = new Pen(theme.FocusedInputControlBorder);
        }

        private void Instance_ThemeChanged(object sender, EventArgs e)
        {
            initColors();
            // Relayout after a theme switch, since the theme may change metrics as well as colors.
            PerformLayout();
        }

        private void controlSearchTextBox_FilterClear(object sender, ControlSearchTextBox.FilterClearEventArgs e)
        {
            OnFilterClear(e);
            Invalidate();
        }

        private void controlSearchTextBox_FilterChanged(object sender, EventArgs e)
        {
            OnFilterChanged(e);
            Invalidate();
        }

        private void controlSearchTextBox_Enter(object sender, EventArgs e)
        {
            Invalidate();
            // When focus comes from a left click in the box's right padding area, the select-all
            // is skipped and the current selection is left as it is.
            if (MouseButtons == MouseButtons.Left)
            {
                Point pt = controlSearchTextBox.PointToClient(Control.MousePosition);
                if (pt.X >= controlSearchTextBox.Width - controlSearchTextBox.Padding.Right)
                {
                    return;
                }
            }
            controlSearchTextBox.SelectAll();
        }

        private void controlSearchTextBox_Leave(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void controlSearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                controlSearchTextBox.IsFiltered = false;
                if (Cancelled != null)
                {
                    Cancelled(controlSearchTextBox, EventArgs.Empty);
                }
            }
        }
    }
}
