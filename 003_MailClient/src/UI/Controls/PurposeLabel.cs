/*
 * Right-aligned label that acts like a link: it shows a hand cursor, takes the active theme's
 * focused input border color while the mouse is over it, and returns to the theme's label color
 * when the mouse leaves.
 */
using System;

namespace MailClient.UI.Controls
{
    public class PurposeLabel : Common.UI.Controls.RightAlignedLabel
    {
        public PurposeLabel()
        {
            if (!UIUtils.DesignMode)
                Cursor = Common.UI.CommonUIUtils.HandCursor;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            this.ForeColor = Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this).FocusedInputControlBorder;
            Cursor = Common.UI.CommonUIUtils.HandCursor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            this.ForeColor = Common.UI.Themes.ThemeManager.Instance.GetActiveTheme(this).Label;
        }
    }
}
