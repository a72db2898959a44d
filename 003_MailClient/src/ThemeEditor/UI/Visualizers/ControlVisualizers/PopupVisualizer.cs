/*
 * Previews the balloon detail form. A text detail control with a caption and two sample lines,
 * filling the form with 14 pixels of padding, is wrapped in a FormBalloonDetail and shown in a
 * bordered panel. On each theme change the form recolors and repaints.
 */
using MailClient.Common.UI.Themes;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Controls.DetailControls;
using MailClient.UI.Forms;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class PopupVisualizer : GenericFormVisualizer<FormBalloonDetail> {
	protected override void VisualizeCreateControl() {
		var detail = new ControlBalloonTextDetail();

		detail.Caption = Resources.Visualizers.Caption;
		detail.SetText(new List<ControlBalloonTextDetail.TextRecord> {
			new ControlBalloonTextDetail.TextRecord(Resources.Visualizers.Line1, string.Empty),
			new ControlBalloonTextDetail.TextRecord(Resources.Visualizers.Line2, string.Empty)
		});
		detail.Dock = DockStyle.Fill;
		detail.Padding = new Padding(14);

		// The detail is fully configured before it is passed to the form constructor.
		form = new FormBalloonDetail(detail);
	}

	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		base.Visualize(parent);
	}

	public override void ApplyTheme(SerializableColorTheme theme) {
		base.ApplyTheme(theme);
		// UpdateColors runs after base.ApplyTheme, then Invalidate forces a repaint with the new
		// colors.
		form.UpdateColors();
		form.Invalidate();
	}
}
