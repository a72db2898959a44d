/*
 * Shows a LinkLabel with the sample text, auto-sized to fit, in a panel without a border.
 */
using System.Windows.Forms;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class LinkVisualizer : GenericControlVisualizer<LinkLabel>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			base.Visualize( parent );

			this.control.Text = Resources.Visualizers.SampleText;
			this.control.AutoSize = true;
		}
	}
}
