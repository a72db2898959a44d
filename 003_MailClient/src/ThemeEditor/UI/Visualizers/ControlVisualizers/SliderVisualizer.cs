/*
 * Shows a slider sized 200 by 50 scaled units with its value set to 25. Each theme change is
 * applied to the slider itself after the base handling.
 */
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class SliderVisualizer : GenericControlVisualizer<ControlSlider> {
	public override void Visualize(ControlPreviewPanel parent) {
		base.Visualize(parent);
		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(200, 50));
		control.Value = 25;
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		base.ApplyTheme(theme);
		ApplyThemeForControl(control, theme);
	}
}
