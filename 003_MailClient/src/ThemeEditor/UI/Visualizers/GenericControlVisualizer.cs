/*
 * Generic base for previews of one control type. Visualize creates a T through its parameterless
 * constructor and adds it to the preview panel. ApplyTheme themes that control and, recursively,
 * all of its descendants, and Deactivate disposes it. Subclasses usually call base.Visualize first
 * and then set up sample data and size on the control field.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Themes;
using System;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers
{
    public class GenericControlVisualizer<T> : IThemeVisualizer where T : Control
    {
        protected T control;
        protected Control parentControl;

        public GenericControlVisualizer()
        {
        }

        public virtual void Deactivate()
        {
            control?.Dispose();
        }

        public virtual void Visualize(ControlPreviewPanel parent)
        {
            parentControl = parent;
            // typeof(T) yields a T or throws, so the null check only guards the cast pattern.
            control = Activator.CreateInstance(typeof(T)) as T;
            if (control != null)
            {
                parent.Controls.Add(control);
            }
        }

        public virtual void SetActiveThemeProperty(ThemeProperty property)
        {
            
        }

        public virtual void ApplyTheme(SerializableColorTheme theme)
        {
            ApplyThemeForControl(control, theme);
        }

        /// <summary>
        /// Recursion follows the Controls tree depth first, so a child is themed only after its
        /// parent.
        /// </summary>
        protected void ApplyThemeForControl(Control control, IColorTheme theme)
        {
            ThemeSetter.SetThemeForControl(control, theme);
            foreach (Control child in control.Controls)
            {
                ApplyThemeForControl(child, theme);
            }
        }
    }
}
