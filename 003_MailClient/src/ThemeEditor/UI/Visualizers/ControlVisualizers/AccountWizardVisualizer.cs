/*
 * Previews the new-account wizard form, whose controls are moved into a container by
 * GenericFormVisualizer. Creation is overridden so the form is built in new-account mode. After
 * the move, the preview is made inert: page changes are cancelled, Next and Back are disabled, and
 * the autodiscover panel's children are disabled. The Cards kind also expands the first options
 * panel so the options under the button are visible. ApplyTheme runs the generic recoloring and
 * then calls the form's own non-public child-theming method through reflection.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Forms;
using MailClient.UI.Wizard;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
    public class AccountWizardVisualizer : GenericFormVisualizer<wizardInitial>
    {
        /// <summary>
        /// Picks whether the preview also expands the options panel that sits under the button.
        /// </summary>
        public enum WizardKind
        {
            Normal,
            Cards
        }

        private WizardKind kind;

        public AccountWizardVisualizer(WizardKind kind)
        {
            this.kind = kind;
        }

        public override void Visualize(ControlPreviewPanel parent)
        {
            parent.DrawBorder = true;
            base.Visualize(parent);
        }

        protected override void VisualizeAfterCreateControl()
        {
            base.VisualizeAfterCreateControl();

            //prevent minimizing of child contorls that hide centralized button
            containerControl.Width = 500;
            var child = this.containerControl.Controls;
            if (kind == WizardKind.Cards)
            {
                // The search is depth first, and only the first options panel found is expanded.
                ExpandPanel(child);
            }

            DisableAutodiscover(child);

            //prevent last page from interacting with contents (especially button)
            foreach (Control control in child)
            {
                Wizard wizard = control as Wizard;
                if (wizard == null)
                    continue;

                // Cancelling every BeforePageActivated keeps the current page on screen, whatever
                // the user clicks.
                wizard.BeforePageActivated += Wizard_BeforePageActivated;
                wizard.NextEnabled = false;
                wizard.BackEnabled = false;
            }
        }

        protected override void VisualizeCreateControl()
        {
            // Replaces the base's parameterless creation, because the wizard needs its kind passed
            // in the constructor.
            form = new wizardInitial(wizardInitial.WizardType.NewAccount);
        }

        private void Wizard_BeforePageActivated(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
        }
        /// <summary>
        /// Turn on visibiliity of controls displaying options under button
        /// </summary>
        /// <returns>Return true when item found and changed visibiliity</returns>
        private bool ExpandPanel(Control.ControlCollection parent)
        {
            bool found = false;
            foreach (Control control in parent)
            {
                if (control is ControlExpandablePanelOptions)
                {
                    ((ControlExpandablePanelOptions)control).Expanded = true;
                    found = true;
                    break;
                }
                else
                {
                    found = ExpandPanel(control.Controls);
                    if (found)
                    {
                        return found;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Disable autodiscover control so that wizard page will not start autodiscover
        /// </summary>
        private bool DisableAutodiscover(Control.ControlCollection parent)
        {
            bool found = false;
            foreach (Control control in parent)
            {
                if (control is ControlExpandablePanelAutodiscover)
                {
                    foreach (Control child in control.Controls)
                    {
                        child.Enabled = false;
                    }

                    found = true;
                    break;
                }
                else
                {
                    found = DisableAutodiscover(control.Controls);
                    if (found)
                    {
                        return found;
                    }
                }
            }

            return found;
        }

        public override void ApplyTheme(SerializableColorTheme theme)
        {
            base.ApplyTheme(theme);

            // Looks up a private instance method by name. If the method is missing, or takes
            // neither one nor two parameters, only the generic recoloring from the base applies.
            MethodInfo method = this.form.GetType().GetMethod("setThemeForChildControl", BindingFlags.Instance | BindingFlags.NonPublic);

            if (method != null)
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 1)
                {
                    // The one-parameter form receives only the container holding the moved
                    // controls.
                    method.Invoke(this.form, new object[] { this.containerControl });
                }
                else if (parameters.Length == 2)
                {
                    // The two-parameter form also receives the theme being previewed.
                    method.Invoke(this.form, new object[] { this.containerControl, theme });
                }
            }
        }
    }
}
