/*
 * Previews the tab switcher in a bordered panel at 350 by 350 scaled units. It is filled with
 * three switch panels whose text comes from the Tab1, Tab2 and Tab3 resources.
 */
using MailClient.Common.UI.Controls.ControlPanelSwitcher;
using MailClient.ThemeEditor.UI.Controls;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class TabControlVisualizer : GenericControlVisualizer<ControlPanelTabSwitcher> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(350, 350));

		var panel = new SwitchPanel();
		panel.Text = Resources.Visualizers.Tab1;
		control.Controls.Add(panel);

		// The same local is reused for each panel; every instance is added to the switcher before
		// being replaced.
		panel = new SwitchPanel();
		panel.Text = Resources.Visualizers.Tab2;
		control.Controls.Add(panel);

		panel = new SwitchPanel();
		panel.Text = Resources.Visualizers.Tab3;
		control.Controls.Add(panel);
	}
}
