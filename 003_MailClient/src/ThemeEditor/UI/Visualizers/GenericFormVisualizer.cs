/*
 * Previews a form without showing it as a window. Visualize creates the form, then moves all its
 * child controls into a plain container sized like the form and hosts that container in the
 * preview panel. The container's Paint event calls the form's protected OnPaint, so drawing done
 * by the form itself still shows. ApplyTheme themes the container tree and sets the container's
 * colors from the theme. Visualize must run first, because ApplyTheme and Deactivate use the
 * container it creates.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.Model;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers
{
    public class GenericFormVisualizer<T> : IThemeVisualizer where T : Form
    {
        protected T form;
        protected Control parentControl;
        /// <summary>
        /// Holds the form's former child controls. The form itself stays hidden and off screen.
        /// </summary>
        protected Control containerControl;

        public GenericFormVisualizer()
        {
        }

        public virtual void Deactivate()
        {
            form?.Dispose();
            // Disposing the container also disposes the controls moved into it from the form.
            containerControl?.Dispose();
        }

        public virtual void Visualize(ControlPreviewPanel parent)
        {
            parentControl = parent;
            // Subclasses override these two steps. Creation must set form before the move step
            // reads it.
            VisualizeCreateControl();
            VisualizeAfterCreateControl();
        }

        protected virtual void VisualizeCreateControl()
        {
            form = Activator.CreateInstance(typeof(T)) as T;
        }

        protected virtual void VisualizeAfterCreateControl()
        {
            // Layout is suspended on both sides, so moving many controls does not trigger a layout
            // pass for each one.
            form.SuspendLayout();
            containerControl = new Control();
            containerControl.Size = form.Size;
            containerControl.SuspendLayout();
            containerControl.Paint += ContainerControl_Paint;
            // Always takes index 0 until the form is empty. This keeps the original order, because
            // each removal shifts the rest down.
            while (form.Controls.Count > 0)
            {
                Control control = form.Controls[0];
                form.Controls.RemoveAt(0);
                containerControl.Controls.Add(control);
            }

            containerControl.ResumeLayout();
            // The container is added to the panel only after all controls are moved, so the panel
            // gets one finished child.
            parentControl.Controls.Add(containerControl);
            form.ResumeLayout();
        }

        private void ContainerControl_Paint(object sender, PaintEventArgs e)
        {
            // Call OnPaint event so button gets painted normally when moved out of original form
            form.GetType().GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(form, new object[] { e });
        }

        public virtual void SetActiveThemeProperty(ThemeProperty property)
        {
            
        }

        public virtual void ApplyTheme(SerializableColorTheme theme)
        {
            ApplyThemeForControl(containerControl, theme);

            // Set after the recursive pass so it wins over it. EnsureOpaque is used because a
            // plain Control rejects a transparent BackColor.
            containerControl.BackColor = CommonPaintUtils.EnsureOpaque(theme.FormBackground);
            containerControl.ForeColor = theme.FormForeground;
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
        }

        private void Control_WindowStateChanging(object sender, MailClient.Common.UI.Forms.BorderlessForm.WindowStateChangingEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Virtual so a subclass can change how each control in the moved tree is themed. Recursion
        /// is depth first.
        /// </summary>
        protected virtual void ApplyThemeForControl(Control control, IColorTheme theme)
        {
            ThemeSetter.SetThemeForControl(control, theme);
            foreach (Control child in control.Controls)
            {
                ApplyThemeForControl(child, theme);
            }
        }
    }
}
