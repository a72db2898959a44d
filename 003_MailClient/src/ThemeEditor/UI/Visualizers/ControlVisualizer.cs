/*
 * Builds a live preview of one control for the theme editor, where the control's type is only
 * known at run time. Visualize creates the control through its parameterless constructor and hosts
 * it in the preview panel. ApplyTheme recolors that one control, and Deactivate disposes it.
 * Visualize must run first, because until then there is no control and ApplyTheme does nothing.
 */
using System;
using System.Windows.Forms;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers
{
    public class ControlVisualizer : IThemeVisualizer
    {
        /// <summary>
        /// Type to instantiate. It must have a public parameterless constructor, or
        /// Activator.CreateInstance throws.
        /// </summary>
        private readonly Type controlType;
        protected Control control;
        protected Control parentControl;

        public ControlVisualizer(Type controlType)
        {
            this.controlType = controlType;
        }

        public void Deactivate()
        {
            // Disposing the control also removes it from the preview panel's Controls collection,
            // so the panel can host the next visualizer.
            control?.Dispose();
        }

        public virtual void Visualize(ControlPreviewPanel parent)
        {
            parentControl = parent;
            // If the type is not a Control, the cast gives null. Nothing is added to the panel,
            // and ApplyTheme later skips the control.
            control = Activator.CreateInstance(controlType) as Control;
            if (control != null)
                parent.Controls.Add(control);
        }

        /// <summary>
        /// Left empty so subclasses can react when the user selects a theme property.
        /// </summary>
        public virtual void SetActiveThemeProperty(ThemeProperty property)
        {

        }

        public virtual void ApplyTheme(SerializableColorTheme theme)
        {
            if (control != null)
            {
                // Only the control itself is themed here; its children are not visited, unlike in
                // GenericControlVisualizer.
                ThemeSetter.SetThemeForControl(control, theme);
            }
        }
    }
}
