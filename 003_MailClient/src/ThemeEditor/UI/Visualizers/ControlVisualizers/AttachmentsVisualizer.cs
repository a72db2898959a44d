/*
 * Previews the mail attachment strip with two sample attachments and interaction turned off. Both
 * attachments are added before the size is measured. Passing an unbounded size to GetPreferredSize
 * lets the control report the size that fits all its content, and that size becomes its actual
 * size.
 */
using MailClient.Common.UI;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.Mail;
using MailClient.UI.Controls;
using System.Drawing;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class AttachmentsVisualizer : GenericControlVisualizer<ControlAttachmentsMail>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
            control.NoInteraction = true;
            control.AddAttachment(Attachment.Create(AttachmentsProvider.GetAttachment1(), null, null));
            control.AddAttachment(Attachment.Create(AttachmentsProvider.GetAttachment2(), null, null));
            // This must follow the AddAttachment calls; if it ran first, the control would be
            // measured while empty.
            control.Size = control.GetPreferredSize(new Size(int.MaxValue, int.MaxValue));
        }
    }
}
