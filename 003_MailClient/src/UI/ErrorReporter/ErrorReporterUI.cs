/*
 * Builds the two windows of the crash reporter in code: a warning box for a report that could not
 * be sent, and a modal form that shows the report and collects the user's answers. ShowErrorForm
 * lays its controls out in a one-column, nine-row table and blocks until the form closes. It then
 * returns the choices as an ErrorFormResult; nothing is sent here.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.ErrorReporter;

/// <summary>
/// The windows of the error reporter (started with /report after a crash): the form that asks
/// whether to send the report, and the message shown when sending failed.
/// </summary>
public class ErrorReporterUI
{
	/// <summary>
	/// Tells that the report could not be sent and where it was kept.
	/// </summary>
	public void ShowCouldNotSendReportMessage(string message, string reportPath)
	{
		// The path goes on its own line after a blank line, so it can be read apart from the error
		// text.
		MessageBox.Show(
			"The error report could not be sent: " + message + Environment.NewLine + Environment.NewLine +
			"The report was saved as:" + Environment.NewLine + reportPath,
			"Error report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}

	/// <summary>
	/// Shows the report and asks whether to send it, with an optional e-mail address and
	/// description, and whether to start the program again.
	/// </summary>
	public ErrorFormResult ShowErrorForm(string reportText, bool allowRestart, string email)
	{
		// The using declaration disposes the form only when the method returns, after the text
		// boxes have been read for the result.
		using var form = new Form
		{
			Text = "Error report",
			StartPosition = FormStartPosition.CenterScreen,
			FormBorderStyle = FormBorderStyle.Sizable,
			MinimizeBox = false,
			MaximizeBox = false,
			ShowInTaskbar = true,
			ClientSize = new Size(560, 480),
		};

		var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 9, Padding = new Padding(10) };
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		// Only the report row takes a share of height, so it gets all the room the other rows
		// leave when the form is resized.
		layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		// The description box gets a fixed 70-pixel row instead of an auto-sized one.
		layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 70));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
		layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

		var intro = new Label
		{
			AutoSize = true,
			MaximumSize = new Size(530, 0),
			Text = "The program ended because of an error. You can send the report below to help fix it.",
		};
		var reportLabel = new Label { AutoSize = true, Text = "Report:" };
		// Text first turns CRLF into LF and then every LF into CRLF, so Unix and Windows line ends
		// both become the CRLF a multiline box needs to break lines: "a\r\nb" and "a\nb" both
		// become "a\r\nb", not "a\r\r\nb".
		var report = new TextBox
		{
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			Dock = DockStyle.Fill,
			Text = (reportText ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n"),
		};
		var emailLabel = new Label { AutoSize = true, Text = "Your e-mail address (optional):" };
		var emailBox = new TextBox { Dock = DockStyle.Fill, Text = email ?? string.Empty };
		var descriptionLabel = new Label { AutoSize = true, Text = "What were you doing when the error happened? (optional)" };
		var descriptionBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
		// Hidden and unchecked when a restart is not allowed.
		var restart = new CheckBox { AutoSize = true, Text = "Start the program again", Checked = allowRestart, Visible = allowRestart };

		// Right-to-left flow puts the first added button, Don't send, at the right edge and Send
		// report to its left.
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
		var dontSend = new Button { Text = "Don't send", DialogResult = DialogResult.Cancel, AutoSize = true };
		var send = new Button { Text = "Send report", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(dontSend);
		buttons.Controls.Add(send);

		layout.Controls.Add(intro, 0, 0);
		layout.Controls.Add(reportLabel, 0, 1);
		layout.Controls.Add(report, 0, 2);
		layout.Controls.Add(emailLabel, 0, 3);
		layout.Controls.Add(emailBox, 0, 4);
		layout.Controls.Add(descriptionLabel, 0, 5);
		layout.Controls.Add(descriptionBox, 0, 6);
		layout.Controls.Add(restart, 0, 7);
		layout.Controls.Add(buttons, 0, 8);
		form.Controls.Add(layout);
		form.AcceptButton = send;
		form.CancelButton = dontSend;

		// OK comes only from Send report or Enter; Don't send, Escape and the close box give
		// Cancel, so the report is not sent.
		bool sendReport = form.ShowDialog() == DialogResult.OK;
		// A restart needs both the caller's permission and the box still checked when the form
		// closed.
		return new ErrorFormResult(sendReport, emailBox.Text.Trim(), descriptionBox.Text.Trim(), allowRestart && restart.Checked);
	}
}
