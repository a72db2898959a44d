using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.ErrorReporter;

/// <summary>The windows of the error reporter (the /report start): the report form and its messages.</summary>
public class ErrorReporterUI
{
	/// <summary>Tells that the report could not be sent, and where it is kept.</summary>
	public void ShowCouldNotSendReportMessage(string message, string reportPath)
	{
		MessageBox.Show(string.Format(MailClient.Resources.UI.Forms.ErrorReportCouldNotSend, message, reportPath), MailClient.Resources.UI.Forms.ErrorReportTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Shows the report and asks whether to send it, with the user's address (filled in with
	/// <paramref name="email"/>) and a description; the restart box is offered when <paramref name="canRestart"/>.
	/// </summary>
	public ErrorFormResult ShowErrorForm(string reportText, bool canRestart, string email)
	{
		using var form = new Form
		{
			Text = MailClient.Resources.UI.Forms.ErrorReportTitle,
			StartPosition = FormStartPosition.CenterScreen,
			FormBorderStyle = FormBorderStyle.Sizable,
			MinimizeBox = false,
			MaximizeBox = false,
			ClientSize = new Size(560, 480),
			Icon = BrandingUtils.ApplicationIcon,
		};
		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
		var intro = new Label { AutoSize = true, Text = string.Format(MailClient.Resources.UI.Forms.ErrorReportIntro, Application.ProductName ?? BrandingUtils.BrandName) };
		var report = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = reportText };
		var emailLabel = new Label { AutoSize = true, Text = MailClient.Resources.UI.Forms.ErrorReportEmail };
		var emailBox = new TextBox { Dock = DockStyle.Fill, Text = email ?? string.Empty };
		var descriptionLabel = new Label { AutoSize = true, Text = MailClient.Resources.UI.Forms.ErrorReportDescription };
		var descriptionBox = new TextBox { Multiline = true, Dock = DockStyle.Fill, Height = 70 };
		var restart = new CheckBox { AutoSize = true, Text = MailClient.Resources.UI.Forms.ErrorReportRestart, Checked = canRestart, Visible = canRestart };
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var dontSend = new Button { Text = MailClient.Resources.UI.Forms.ErrorReportDontSend, DialogResult = DialogResult.Cancel, AutoSize = true };
		var send = new Button { Text = MailClient.Resources.UI.Forms.ErrorReportSend, DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.AddRange(new Control[] { dontSend, send });
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		foreach (Control control in new Control[] { intro, report, emailLabel, emailBox, descriptionLabel, descriptionBox, restart, buttons })
			layout.Controls.Add(control);
		form.Controls.Add(layout);
		form.AcceptButton = send;
		form.CancelButton = dontSend;

		bool sendError = form.ShowDialog() == DialogResult.OK;
		return new ErrorFormResult(sendError, emailBox.Text.Trim(), descriptionBox.Text.Trim(), canRestart && restart.Checked);
	}
}
