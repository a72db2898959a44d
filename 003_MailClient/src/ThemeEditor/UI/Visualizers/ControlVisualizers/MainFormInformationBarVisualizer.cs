/*
 * Shows a read-only ControlInformationBar at a fixed, unscaled 250 x 50, set up as a question bar
 * with the sample text, the action label and the info image.
 */
using MailClient.Common.UI;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class MainFormInformationBarVisualizer : GenericControlVisualizer<ControlInformationBar>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			parent.DrawBorder = true;
			base.Visualize( parent );

			this.control.AutoSize = false;
			this.control.Width = 250;
			this.control.Height = 50;
			this.control.ReadOnly = true;
			this.control.SetQuestionBar(string.Empty, MailClient.ThemeEditor.Resources.Visualizers.SampleText, MailClient.ThemeEditor.Resources.Visualizers.Action, MultiResImageResources.Info );
		}
	}
}
