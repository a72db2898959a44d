/*
 * Previews a tool-strip separator by placing it between two text-and-image buttons. One button
 * uses the Edit image list and the other uses Star, on a tool strip that grows and shrinks to fit.
 */
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ToolStripSeparatorVisualizer : GenericControlVisualizer<ControlToolStrip> {
	public override void Visualize(ControlPreviewPanel parent) {
		base.Visualize(parent);

		var button = new ControlToolStripButton();
		button.ToolStripStyle = true;
		button.Style = ButtonDisplayStyle.TextImage;
		button.ImageList = MultiResImageResources.Edit;
		button.Text = Resources.Visualizers.Button1;
		control.Items.Add(button);

		control.Items.Add(new ControlToolStripSeparator());

		// The same local is reused for the second button; the first was already added, so
		// replacing the reference does not remove it.
		button = new ControlToolStripButton();
		button.ToolStripStyle = true;
		button.Style = ButtonDisplayStyle.TextImage;
		button.ImageList = MultiResImageResources.Star;
		button.Text = Resources.Visualizers.Button2;
		control.Items.Add(button);

		control.AutoSize = true;
		control.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
	}
}
