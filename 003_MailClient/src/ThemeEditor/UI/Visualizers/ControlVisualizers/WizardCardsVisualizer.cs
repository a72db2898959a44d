/*
 * Previews the wizard option list in a bordered panel at 350 by 350 scaled units, with its item
 * context menu removed. Themes are applied through the main-form theme setter rather than the base
 * ApplyTheme.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.WizardControls;
using MailClient.UI.Themes;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class WizardCardsVisualizer : GenericControlVisualizer<ControlOptionList> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(350, 350));
		control.ItemsContextMenu = null;
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		ThemeSetter.SetThemeForControlOnMainForm(control, theme);
	}
}
