/*
 * Shows a SeparatorBox in its Box style at a scaled 300 x 350, with the sample caption text,
 * inside a bordered preview panel after the base has created it.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class GroupboxVisualizer : GenericControlVisualizer<SeparatorBox>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			this.control.Size = ScaleUtils.Scale( this.parentControl, new System.Drawing.Size( 300, 350 ) );
			this.control.BoxStyle = SeparatorBox.Style.Box;
			this.control.Text = Resources.Visualizers.SampleText;
		}
	}
}
