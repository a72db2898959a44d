/*
 * Previews a toolstrip button with a drop-down. The button is shown as text only, with padding,
 * and is optionally highlighted. When the user selects a theme property, the button is forced into
 * the matching visual state (disabled, checked, hovered or pressed), so that property's color can
 * be seen. Visualize must run before SetActiveThemeProperty, which uses the control.
 */
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.Resources;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.ThemeEditor.UI.Controls.PropertyDataGrid.BehaviorHandlers;
using MailClient.Common.UI.Controls;
using ControlToolStrip = MailClient.Common.UI.Controls.ControlToolStrip;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class ButtonVisualizer : GenericControlVisualizer<ControlToolStripButtonWithState>
    {
        public enum ButtonStyle
        {
            Normal,
            Highlighted,
            Underline
        }

        /// <summary>
        /// Only Highlighted changes the button here; Normal and Underline produce the same preview
        /// in this class.
        /// </summary>
        private readonly ButtonStyle style;

        public ButtonVisualizer(ButtonStyle style)
        {
            this.style = style;
        }

        public override void Visualize(ControlPreviewPanel parent)
        {
            base.Visualize(parent);
            if (style == ButtonStyle.Highlighted)
                control.IsHighlighted = true;

            // Three items give the button a drop-down list to show.
            control.DropDownItems.Add(Resources.DataProviders.Item1);
            control.DropDownItems.Add(Resources.DataProviders.Item2);
            control.DropDownItems.Add(Resources.DataProviders.Item3);
            control.Style = ControlToolStrip.ButtonDisplayStyle.Text;

            control.Padding = new Padding(14, 7, 14, 7);
            // Turns off the toolstrip look, so the button draws as a standalone button with the
            // padding above.
            control.ToolStripStyle = false;
            control.Text = Resources.Visualizers.SampleText;
        }

        public override void SetActiveThemeProperty(ThemeProperty property)
        {
            base.SetActiveThemeProperty(property);
            // A null property is mapped to an empty name, so the group lookup never receives null.
            string group = ButtonBehaviorHandler.GetGroupByPropertyName(property?.Name ?? string.Empty);

            // The button is rebuilt from scratch on each selection. For a property in the Disabled
            // group, Enabled is false, Checked is false and no hover or press state is set.
            control.Enabled = group != DataGroups.Disabled;
            control.Checked = group == DataGroups.Checked;
            // Both transient states are cleared first, so a state from the previous selection does
            // not carry over.
            control.RemoveState(ControlToolStrip.ButtonState.Hovered);
            control.RemoveState(ControlToolStrip.ButtonState.Pressed);

            if (group == DataGroups.Hovered)
            {
                control.AddState(ControlToolStrip.ButtonState.Hovered);
            }
            else if (group == DataGroups.Pressed)
            {
                // Pressed is shown together with Hovered, as during a real mouse press over the
                // button.
                control.AddState(ControlToolStrip.ButtonState.Hovered);
                control.AddState(ControlToolStrip.ButtonState.Pressed);
            }
        }
    }
}
