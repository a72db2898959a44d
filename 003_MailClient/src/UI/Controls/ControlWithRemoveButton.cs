/*
 * A wrapper whose right-hand button draws an X. The button is shown while the control has focus
 * and hidden after focus leaves, unless removal is disabled. ButtonClick raises the same event
 * programmatically.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.Utils;

namespace MailClient.UI.Controls
{
    public class ControlWithRemoveButton : ControlWithButton
    {
        private bool allowRemove = true;

        public ControlWithRemoveButton(Control embeddedControl)
            : base(embeddedControl)
        {
        }

        protected override Rectangle GetButtonRect()
        {
            // A nearly square button at the right edge. Example: width 200, height 24 gives (176,
            // 1, 23, 22).
            return new(Width - Height, 1, Height - 1, Height - 2);
        }

        protected override ActionButton CreateButtonInternal()
        {
            return new RemoveButton();
        }

        protected override void OnEnter(System.EventArgs e)
        {
            base.OnEnter(e);
            if (AllowRemove)
            {
                ButtonVisible = true;
            }
        }

        protected override void OnLeave(System.EventArgs e)
        {
            base.OnLeave(e);
            if (AllowRemove)
            {
                // Hiding is posted through the message loop rather than done inside the Leave
                // notification.
                this.SafeBeginInvokeNoCheck(() =>
                {
                    ButtonVisible = false;
                });
            }
        }

        [DefaultValue(true)]
        public bool AllowRemove
        {
            get
            {
                return allowRemove;
            }
            set
            {
                allowRemove = value;
                // Disabling removal hides the button at once. Re-enabling does not show it until
                // the next Enter.
                if (!allowRemove)
                {
                    ButtonVisible = false;
                    PerformLayout();
                }
            }
        }

        public void ButtonClick()
        {
            OnButtonClicked(System.EventArgs.Empty);
        }

        /// <summary>
        /// Its Parent must be a ControlWithButton, because the cross color is read from it.
        /// </summary>
        private class RemoveButton : ActionButton
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                // Hover and normal colors come from the tool strip theme. A transparent color
                // leaves the background unfilled.
                Color stateColor = mouseOver ? ThemeManager.Instance.GetActiveTheme(this).ToolStripColors.ButtonColors.ButtonHoverBackColor : ThemeManager.Instance.GetActiveTheme(this).ToolStripColors.ButtonColors.ButtonBackColor;
                if (!stateColor.IsTransparent())
                {
                    using (SolidBrush br = new(stateColor))
                    {
                        e.Graphics.FillRectangle(br, ClientRectangle);
                    }
                }

                if (Focused)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, new(1, 0, Width - 1, Height));
                }

                using (Pen pen = new(ThemeManager.Instance.GetActiveTheme(this).DarkLine))
                {
                    // Separator line along the button's left edge, with one pixel of inset at the
                    // top and bottom.
                    e.Graphics.DrawLine(pen, 0, 1, 0, Height - 2);
                }

                using (Pen pen = new(((ControlWithButton)Parent).FocusedBorderColor, 2))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // The X is inset by 2/7 of the width. Example: 23 × 22 gives edge 6 and size
                    // 22 - 12 = 10, so the strokes run from (6,6) to (16,16) and from (6,16) to
                    // (16,6).
                    int edge = Width * 2 / 7;
                    int height = System.Math.Min(Width, Height) - 2 * edge;
                    e.Graphics.DrawLine(pen, edge, edge, edge + height, edge + height);
                    e.Graphics.DrawLine(pen, edge, edge + height, edge + height, edge);
                    e.Graphics.SmoothingMode = SmoothingMode.Default;
                }
            }
        }
    }
}
