/*
 * Previews the main window inside the editor. Visualize first writes a scaled mail splitter
 * position into the program settings and then runs the base. After the base has created the form,
 * its top-level controls are disabled and its OnCreateControl and OnLoad are invoked through
 * reflection. The container is then sized to a scaled 620 x 400. Theming walks the whole control
 * tree with the main-form setter.
 */
using System;
using MailClient.Common.UI;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Forms;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MainFormVisualizer : GenericFormVisualizer<formMain>
	{
		protected override void VisualizeCreateControl()
		{
			base.VisualizeCreateControl();

			foreach( System.Windows.Forms.Control ctrl in this.form.Controls )
				ctrl.Enabled = false;
		}

		protected override void VisualizeAfterCreateControl()
		{
			//Desing size is too small -> bet resize must be call and perform some additional reinit
			this.form.GetType().GetMethod( "OnCreateControl", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
				?.Invoke( this.form, [] );
			this.form.GetType().GetMethod( "OnLoad", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic )
				?.Invoke( this.form, [ EventArgs.Empty ] );

			base.VisualizeAfterCreateControl();
			this.containerControl.Size = ScaleUtils.Scale( this.parentControl, new System.Drawing.Size( 620, 400 ) );
		}
		
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			// Example: with a width scale factor of 1.5, 350 becomes 525. The int cast drops any
			// fraction, so 1.25 gives 437.
			MailClient.Program.Settings.SetMailSplitterPosition( (int)(350 * ScaleUtils.GetScaleFactor(this.parentControl).Width) );

			base.Visualize( parent );
		}

		public override void Deactivate()
		{
			base.Deactivate();
			// The container is disposed after the base deactivation.
			this.containerControl?.Dispose();
		}

		protected override void ApplyThemeForControl( System.Windows.Forms.Control control, IColorTheme theme )
		{
			ThemeSetter.SetThemeForControlOnMainForm( control, theme );

			// Recursion themes every nested control, not just the direct children.
			foreach( System.Windows.Forms.Control ctrl in control.Controls )
				this.ApplyThemeForControl( ctrl, theme );
		}
	}
}
