/*
 * Previews a borderless form's caption buttons. After the base moves the form's controls into the
 * container, an extra checked caption button with an image is added. Caption mouse events and the
 * form's own border are turned off, and a layout pass places the buttons.
 */
using MailClient.Common.UI.Forms;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    using System.Windows.Forms;

    public class CaptionButtonsVisualizer : GenericFormVisualizer<BorderlessForm>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);

            var customButton = new BorderlessForm.CaptionButtonInfo();
            // A string tag identifies the added button among the form's additional buttons.
            customButton.Tag = "touchInput";
            customButton.ImageList = MultiResImageResources.FormTouch;
            customButton.Checked = true;
            form.AdditionalButtons.Add(customButton);

            form.AllowCaptionMouseEvents = false;
            form.DrawBorder = false;
            form.FormBorderStyle = FormBorderStyle.FixedSingle;
            // A layout pass is needed after changing the buttons and border style, so the caption
            // layout uses the new settings.
            form.PerformLayout();
        }
    }
}
