/*
 * Previews a vertical scrollbar inside a bordered panel. AutoHide is set to false both right after
 * creation and again after every theme is applied, so the bar stays shown.
 */
using MailClient.Common.UI.Controls.ControlScrollbar;
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class ScrollbarVisualizer : GenericControlVisualizer<ControlVScrollBar> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.AutoHide = false;
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		base.ApplyTheme(theme);

		control.AutoHide = false;
	}
}
