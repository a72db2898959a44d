/*
 * A wrapper with a text-labelled button on the right, embedding a borderless text box by default.
 * The button is created and shown in the constructor. Its width follows the measured ButtonText
 * plus scaled padding, and it paints the label underlined and in the hover color while the mouse
 * is over it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlTextBox;
using MailClient.Common.UI.Themes;
using MailClient.Utils;

namespace MailClient.UI.Controls
{
    public class ControlWithTextButton : ControlWithButton
    {
        public ControlWithTextButton()
            : this(new ControlTextBox { BorderStyle = BorderStyle.None })
        {
        }

        [Localizable(true)]
        public string ButtonText { get; set; } = string.Empty;

        public ControlWithTextButton(Control embeddedControl)
            : base(embeddedControl)
        {
            // The button is created explicitly, because the ButtonVisible setter does not create
            // one in design mode.
            CreateButton();
            ButtonVisible = true;
        }

        protected override ActionButton CreateButtonInternal()
        {
            return new TextButton();
        }

        protected override Rectangle GetButtonRect()
        {
            // ButtonText is re-measured on every layout pass with the wrapper's font. Example:
            // 40-pixel text at 100%, width 200, height 24 gives (147, 1, 52, 22).
            Size textSize = TextRenderer.MeasureText(ButtonText, Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.Default);
            int horizontalPadding = ScaleUtils.Scale(this, 12);
            return new(Width - textSize.Width - 1 - horizontalPadding, 1,
                textSize.Width + horizontalPadding, Height - 2);
        }

        /// <summary>
        /// Its Parent must be a ControlWithTextButton, which supplies the label and the idle text
        /// color.
        /// </summary>
        private class TextButton : ActionButton
        {
            private Font underlinedFont;

            public TextButton()
            {
                // The underlined variant is built from the current font and rebuilt whenever the
                // font changes.
                underlinedFont = FontCache.CreateFont(Font, FontStyle.Underline);
            }

            protected override void OnFontChanged(EventArgs e)
            {
                base.OnFontChanged(e);
                underlinedFont = FontCache.CreateFont(Font, FontStyle.Underline);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);

                Rectangle rect = ClientRectangle;
                IColorTheme theme = ThemeManager.Instance.GetActiveTheme(this);
                Color stateColor = mouseOver ? theme.ToolStripColors.ButtonColors.ButtonHoverBackColor : theme.ToolStripColors.ButtonColors.ButtonBackColor;
                if (!stateColor.IsTransparent())
                {
                    using (SolidBrush br = new(stateColor))
                    {
                        e.Graphics.FillRectangle(br, rect);
                    }
                }

                if (Focused)
                {
                    ControlPaint.DrawFocusRectangle(e.Graphics, new(1, 0, Width - 1, Height));
                }

                using (Pen pen = new(theme.DarkLine))
                {
                    e.Graphics.DrawLine(pen, rect.Left, 1, rect.Left, Height - 2);
                }

                // On hover, the label switches to the underlined font and the theme's hover text
                // color. Otherwise it uses the parent's FocusedBorderColor.
                Font font = mouseOver ? underlinedFont : Font;
                TextRenderer.DrawText(e.Graphics, ((ControlWithTextButton)Parent).ButtonText,
                    font, rect, mouseOver ? theme.ToolStripColors.ButtonColors.ButtonHoverTextColor : ((ControlWithTextButton)Parent).FocusedBorderColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
