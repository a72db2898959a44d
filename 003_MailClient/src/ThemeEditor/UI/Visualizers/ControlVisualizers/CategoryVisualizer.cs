/*
 * Previews the category chips for a sample mail item, with interaction turned off. The item type
 * is set before the item is assigned. The control is then sized to its preferred size for the
 * assigned categories, measured with no width or height limit.
 */
using MailClient.Common.UI;
using MailClient.Storage.Application;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class CategoryVisualizer : GenericControlVisualizer<ControlCategoryClouds>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
            control.NoInteraction = true;
            control.ItemType = ItemType.Mail;
            control.CategorizableItem = MailItemProvider.GetMailItem();
            // Measuring after the item is assigned makes the size cover all of that item's
            // categories.
            control.Size = control.GetPreferredSize(new System.Drawing.Size(int.MaxValue, int.MaxValue));
        }
    }
}
