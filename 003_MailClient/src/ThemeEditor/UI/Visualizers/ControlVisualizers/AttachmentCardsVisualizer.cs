/*
 * Previews the attachment card view with real data. It shows the global indexed-attachment folder,
 * filtered to attachments whose parent item is a mail. The control is read-only, has no context
 * menu and is sized to 350×350, scaled to the panel's DPI. Theming goes through the main-form
 * theming path instead of the generic recursive one, and Visualize must run first so the control
 * exists.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.Storage.Application;
using MailClient.Storage.IndexedAttachment.Query;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.IndexedAttachment;
using MailClient.UI.Themes;
using System.Drawing;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class AttachmentCardsVisualizer : GenericControlVisualizer<ControlIndexedAttachmentCards>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
            control.ReadOnly = true;
            // Reads from the running application's account manager, so the global folders must
            // already be loaded when the preview opens.
            control.Folder = MailClient.Program.AccountManager.GlobalFolders[ItemType.IndexedAttachment].CreateFilteredFolder
            (
                new ParentItemTypeQuery((ulong)ItemType.Mail),
                true
            );

            // Scaling against the parent keeps the logical 350×350 size consistent at higher DPI
            // settings.
            control.Size = ScaleUtils.Scale(parent, new Size(350, 350));
            control.ItemsContextMenu = null;
        }

        public override void ApplyTheme(SerializableColorTheme theme)
        {
            // Fully replaces the base behavior, so the generic walk over child controls is
            // skipped.
            ThemeSetter.SetThemeForControlOnMainForm(control, theme);
        }
    }
}
