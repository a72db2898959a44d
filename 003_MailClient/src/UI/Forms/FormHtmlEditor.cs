/*
 * Shows HTML source in a resizable dialog. The text box is monospaced and does not wrap, and it
 * takes Enter and Tab as text; the caller reads Html after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Edits an HTML text as source code.
/// </summary>
public class FormHtmlEditor : Form
{
	private readonly TextBox textBox;

	public FormHtmlEditor(string html)
	{
		Text = "HTML";
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(600, 420);

		textBox = new TextBox
		{
			Multiline = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			AcceptsReturn = true,
			AcceptsTab = true,
			Dock = DockStyle.Fill,
			Font = new Font(FontFamily.GenericMonospace, 9f),
			Text = html ?? string.Empty,
		};
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		// The panel flows right to left, so Cancel, added first, ends up rightmost with OK to its
		// left.
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(textBox);
		Controls.Add(buttons);
		// No AcceptButton is set; Esc gives DialogResult.Cancel.
		CancelButton = cancel;
	}

	/// <summary>The HTML as edited.</summary>
	public string Html => textBox.Text;
}
