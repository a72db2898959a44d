/*
 * Previews two ControlOptionButton instances, each with a subtitle and an image list, with the
 * first one checked. They sit in a top-down FlowLayoutPanel that the base creates, scaled to 400 x
 * 200.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers
{
	public class OptionSelectorVisualizer : GenericControlVisualizer<FlowLayoutPanel>
	{
		public override void Visualize( ControlPreviewPanel parent )
		{
			base.Visualize( parent );

			var btn1 = new ControlOptionButton();
			btn1.Dock = DockStyle.Top;
			btn1.Text = "Option 1";
			btn1.Description = "Subtitle";
			btn1.Checked = true;
			btn1.ImageList = MailClient.MultiResImageResources.Mail;

			var btn2 = new ControlOptionButton();
			btn2.Dock = DockStyle.Top;
			btn2.Text = "Option 2";
			btn2.Description = "Subtitle";
			btn2.ImageList = MailClient.MultiResImageResources.Day;

			this.control.FlowDirection = FlowDirection.TopDown;
			this.control.Size = ScaleUtils.Scale( parent, new Size( 400, 200 ) );
			// Buttons are added in order, so Option 1 appears above Option 2 in the top-down flow.
			this.control.Controls.Add( btn1 );
			this.control.Controls.Add( btn2 );
		}
	}
}
