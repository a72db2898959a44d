/*
 * Shows a progress bar sized 200 by 10 units, scaled to the panel, that starts in infinite mode.
 * The name of the selected theme property switches it between animated and fixed display.
 */
using MailClient.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ProgressBarVisualizer : ControlVisualizer {
	public ProgressBarVisualizer() : base(typeof(ControlProgressBar)) { }

	public override void Visualize(Controls.ControlPreviewPanel parent) {
		base.Visualize(parent);
		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(200, 10));

		((ControlProgressBar) control).StartInfiniteProgress();
	}

	public override void SetActiveThemeProperty(Model.ThemeProperty property) {
		base.SetActiveThemeProperty(property);

		if (control is ControlProgressBar progressBar) {
			// Any name containing "infinite" in any letter case restarts the animation; every
			// other name stops it and shows a fixed value of 30.
			if (property.Name.ToLower().Contains("infinite")) {
				progressBar.StartInfiniteProgress();
			} else {
				progressBar.StopInfiniteProgress();
				progressBar.Value = 30;
			}
		}
	}
}
