/*
 * A tool strip whose overflow ("more") button is an underlined button showing a dots image, with
 * no drop-down arrow and no margin.
 */
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Controls
{
    public class ControlToolStripWithUnderlinedMoreButton : ControlToolStrip
    {
        public class ControlToolStripMoreButton : ControlToolStripUnderlinedButton
        {

        }

        protected override ControlToolStripButton CreateMoreButton()
        {
            return new ControlToolStripMoreButton()
            {
                DropDownArrowVisible = false
            };
        }

        protected override void CustomizeMoreButton(ControlToolStripButton button)
        {
            base.CustomizeMoreButton(button);
            button.ImageList = ImageResources.Dots;
            button.Margin = new Padding(0);
        }
    }
}
