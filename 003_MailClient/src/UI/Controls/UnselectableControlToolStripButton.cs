/*
 * A toolbar button that turns off the Selectable control style, so it cannot take keyboard focus
 * by being selected.
 */
using MailClient.Common.UI.Themes;

using CotSimpleToolStripButton = MailClient.Common.UI.Controls.ControlToolStrip.ControlToolStripButton;

namespace MailClient.UI.Controls
{
    public class UnselectableControlToolStripButton : CotSimpleToolStripButton
    {
        public UnselectableControlToolStripButton()
        {
            SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
        }

    } // class UnselectableControlToolStripButton

} // namespace MailClient.UI.Controls
