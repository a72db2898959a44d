/*
 * Previews the widget manager in a bordered panel at 350 by 450 scaled units. It is loaded with
 * every widget pattern from the program's widget list and laid out once after all are added.
 */
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.ControlWidgetManager;
using MailClient.UI.Controls;
using MailClient.Widget;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class WidgetsVisualizer : GenericControlVisualizer<ControlWidgetManager> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);

		control.Visible = false;
		control.Visible = true;

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(350, 450));

		foreach (WidgetPattern widget in MailClient.Program.WidgetList) {
			control.AddWidgetPattern(widget);
		}

		control.PerformLayout();
	}
}
