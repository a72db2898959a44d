/*
 * Previews the wizard with three pages: two content pages and a finish page, each with a header
 * and a top-docked label. Visualize builds the wizard itself rather than calling base.Visualize.
 * It stores the panel and wizard in the inherited fields and adds the wizard to the panel last.
 * Closing from the finish page is cancelled, so the preview stays in place.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.ThemeEditor.UI.Controls;
using MailClient.UI.Wizard;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

public class WizardVisualizer : GenericControlVisualizer<MailClient.UI.Wizard.Wizard> {
	public override void Visualize(ControlPreviewPanel parent) {
		parent.DrawBorder = true;
		// parentControl and control are assigned here directly because base.Visualize is not
		// called.
		parentControl = parent;
		control = new MailClient.UI.Wizard.Wizard();
		control.CloseFromFinish += Control_CloseFromFinish;

		control.Size = Common.UI.ScaleUtils.Scale(parent, new System.Drawing.Size(350, 450));
		control.CancelEnabled = false;
		control.NextEnabled = true;

		var defPadding = new Padding(5, 15, 5, 5);

		var page = new WizardPage();

		page.Controls.Add(new Label {
			Text = Resources.Visualizers.Page1,
			Dock = DockStyle.Top,
			Padding = defPadding,
			AutoSize = true
		});

		// The header is added after the label. With both docked Top, WinForms docks the
		// later-added control first, so the header sits above the label.
		page.Controls.Add(new Header {
			Title = Resources.Visualizers.Caption,
			Description = Resources.Visualizers.SampleText,
			Dock = DockStyle.Top
		});

		control.Controls.Add(page);
		control.Pages.Add(page);

		// next 2 pages
		page = new WizardPage();

		page.Controls.Add(new Label {
			Text = Resources.Visualizers.Page2,
			Dock = DockStyle.Top,
			Padding = defPadding,
			AutoSize = true
		});

		page.Controls.Add(new Header {
			Title = Resources.Visualizers.Caption,
			Description = Resources.Visualizers.SampleText,
			Dock = DockStyle.Top
		});

		control.Controls.Add(page);
		control.Pages.Add(page);

		page = new WizardPage();

		page.Controls.Add(new Label {
			Text = Resources.Visualizers.FinishPage,
			Dock = DockStyle.Top,
			Padding = defPadding,
			AutoSize = true
		});

		// Only the third page is marked as the finish page.
		page.IsFinishPage = true;

		page.Controls.Add(new Header {
			Title = Resources.Visualizers.Caption,
			Description = Resources.Visualizers.SampleText,
			Dock = DockStyle.Top
		});

		control.Controls.Add(page);
		control.Pages.Add(page);

		// The wizard is attached to the panel only after all three pages are built.
		parent.Controls.Add(control);
	}

	private void Control_CloseFromFinish(object sender, CancelEventArgs e) {
		// Cancelling keeps the wizard from closing when the preview's finish page is completed.
		e.Cancel = true;
	}
}
