/*
 * Shows the waiting spinner control in the preview panel, sized to 100 by 100 units scaled for the
 * panel.
 */
using MailClient.Common.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class SpinningWheelVisualizer : ControlVisualizer {
	public SpinningWheelVisualizer() : base(typeof(ControlWaiting)) { }

	public override void Visualize(Controls.ControlPreviewPanel parent) {
		base.Visualize(parent);
		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(100, 100));
	}
}
