using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Forms;

/// <summary>
/// Asks for a note (or a comment): a multi-line text box with OK and Cancel.
/// </summary>
public class FormEditNote : Form
{
	private readonly TextBox textBox;

	private FormEditNote(string text, string title)
	{
		Text = title;
		FormBorderStyle = FormBorderStyle.Sizable;
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		ClientSize = new Size(420, 260);

		textBox = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, AcceptsReturn = true, Text = text ?? string.Empty };
		var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Bottom, Padding = new Padding(6) };
		var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, AutoSize = true };
		var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(textBox);
		Controls.Add(buttons);
		CancelButton = cancel;
	}

	/// <summary>The note text, or null when the dialog was cancelled.</summary>
	public static string? GetText(IWin32Window? owner, string text)
	{
		return GetText(owner, text, "Note");
	}

	/// <summary>The text entered under the given title, or null when the dialog was cancelled.</summary>
	public static string? GetText(IWin32Window? owner, string text, string title)
	{
		using var form = new FormEditNote(text, title);
		return form.ShowDialog(owner) == DialogResult.OK ? form.textBox.Text : null;
	}

	/// <summary>
	/// Edits the note of the mails: the note of the first one is shown, and the text entered is
	/// given to all of them (an empty text removes their notes).
	/// </summary>
	public static void Show(IWin32Window? owner, IEnumerable<MailClient.Storage.Application.Mail.MailItem> mails)
	{
		var list = mails.ToList();
		if (list.Count == 0)
			return;
		string? text = GetText(owner, list[0].Notes ?? string.Empty);
		if (text == null)
			return;
		foreach (var mail in list)
			mail.Notes = text.Length == 0 ? null : text;
	}

	/// <summary>Edits the note of one mail (an empty text removes it).</summary>
	public static void Show(IWin32Window? owner, MailClient.Storage.Application.Mail.MailItem mail)
	{
		if (mail != null)
			Show(owner, new[] { mail });
	}
}
