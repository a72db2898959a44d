/*
 * Previews the account avatar list at a fixed logical size of 450×350, scaled to the panel's DPI.
 * Theming, disposal and creation come unchanged from the generic control visualizer.
 */
using MailClient.Common.UI;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;
using System.Drawing;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class CardsVisualizer : GenericControlVisualizer<ControlAccountAvatarList>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            base.Visualize(parent);
            control.Size = ScaleUtils.Scale(parent, new Size(450, 350));
        }
    }
}
