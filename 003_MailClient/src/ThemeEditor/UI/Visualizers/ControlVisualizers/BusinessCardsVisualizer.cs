/*
 * Previews the contact business-card view using the sample contact folder. It is read-only with no
 * context menu. Theming uses the main-form theming path, replacing the base's recursive walk over
 * the control tree.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.Contact;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class BusinessCardsVisualizer : GenericControlVisualizer<ControlContactBusinessCards>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
            // Together with removing the context menu, this keeps the sample contacts from being
            // edited in the preview.
            control.ReadOnly = true;
            control.Folder = ContactsProvider.GetContactFolder();
            control.ItemsContextMenu = null;
        }

        public override void ApplyTheme(SerializableColorTheme theme)
        {
            ThemeSetter.SetThemeForControlOnMainForm(control, theme);
        }
    }
}
