/*
 * Previews a context menu as an ordinary child of the panel, with no base.Visualize call. It
 * builds the menu itself with a plain item, an item with an image and a submenu, a disabled item,
 * a separator and an exit item. Closing is always cancelled so the menu stays open. ApplyTheme
 * recolors the control tree and then installs a renderer built from the theme's menu colors.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Resources;
using MailClient.ThemeEditor.UI.Controls;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class ContextMenuVisualizer : GenericControlVisualizer<ContextMenuStripEx>
    {
        public override void Visualize(ControlPreviewPanel parent)
        {
            // Sets up the same parent reference that base.Visualize would have set.
            parentControl = parent;
            control = new ContextMenuStripEx();
            // A drop-down is a top-level window by default; turning that off lets it be added to
            // the panel's Controls collection below.
            control.TopLevel = false;

            control.Items.Add(Resources.DataProviders.Item1);
            var item = new ToolStripMenuItemEx(Resources.DataProviders.Item2);
            item.ImageList = MultiResImageResources.Star;
            control.Items.Add(item);
            item.DropDownItems.Add(Resources.DataProviders.Item1);
            // The disabled item shows the menu's disabled-text colors.
            control.Items.Add(Resources.DataProviders.Item3).Enabled = false;
            control.Items.Add(Resources.Visualizers.Settings);
            control.Items.Add(new ToolStripSeparator());
            control.Items.Add(Resources.Visualizers.Exit);

            control.Closing += Control_Closing;
            // Made visible explicitly, because the menu is never opened with Show.
            control.Visible = true;
            control.Size = ScaleUtils.Scale(parent, new System.Drawing.Size(200,200));
            parent.Controls.Add(control);
        }

        private void Control_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // Clicking an item would otherwise close the drop-down and hide the preview.
            e.Cancel = true;
        }

        public override void ApplyTheme(SerializableColorTheme theme)
        {
            base.ApplyTheme(theme);
            if (control != null)
            {
                // A new renderer is built on each theme change, so the menu paints with the
                // current menu colors. The recoloring done by base.ApplyTheme alone does not
                // supply them.
                control.Renderer = new Common.UI.Themes.ContextMenuStripColors.ThemeToolStripRenderer(theme.MenuColors);        
            }
        }
    }
}
