/*
 * Previews the login window's controls without showing that window. A formLogin is built with
 * fixed sample arguments, and every child control is moved into a plain container that is added to
 * the panel.
 */
using System.Windows.Forms;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class InformationBarVisualizer : GenericFormVisualizer<formLogin>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			this.form = new formLogin("example@company.org", "incorrect credentials");

			this.parentControl = parent;
			parent.DrawBorder = true;

			this.containerControl = new Control();
			this.containerControl.Size = this.form.Size;
			// Always takes index 0 because each RemoveAt shifts the remaining controls down. The
			// loop ends when the form has none left.
			while( this.form.Controls.Count > 0 )
			{
				var ctrl = this.form.Controls[ 0 ];
				this.form.Controls.RemoveAt( 0 );
				this.containerControl.Controls.Add( ctrl );
			}
			parent.Controls.Add( this.containerControl );
		}
	}
}
