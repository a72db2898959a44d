using System.Windows.Forms;
using MailClient.Storage.Application.Mail;

namespace MailClient.UI.Forms;

/// <summary>
/// Lets the user write a note: the note of mails, or any text asked for.
/// </summary>
public class FormEditNote : System.Windows.Forms.Form
{
	private readonly TextBox textNote;

	private FormEditNote(string title, string text)
	{
		Text = title;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = MaximizeBox = false;
		ClientSize = new System.Drawing.Size(400, 260);
		textNote = new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical, Text = text };
		var ok = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK };
		var cancel = new Button { Text = Resources.UI.Forms.Cancel, DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		Controls.Add(textNote);
		Controls.Add(buttons);
		CancelButton = cancel;
	}

	/// <summary>
	/// Asks for a text (starting with the text given); null when the user cancelled.
	/// </summary>
	public static string? GetText(IWin32Window? owner, string text, string? title = null)
	{
		using var form = new FormEditNote(title ?? Resources.UI.Controls_base.EditNote, text);
		return form.ShowDialog(owner) == DialogResult.OK ? form.textNote.Text : null;
	}

	/// <summary>
	/// Edits the note of the mail.
	/// </summary>
	public static void Show(IWin32Window? owner, MailItem mail)
	{
		Show(owner, new[] { mail });
	}

	/// <summary>
	/// Edits the note of the mails (starting with the note of the first); an empty note removes
	/// it.
	/// </summary>
	public static void Show(IWin32Window? owner, IEnumerable<MailItem> mails)
	{
		List<MailItem> list = mails.ToList();
		if (list.Count == 0)
			return;
		string? note = GetText(owner, list[0].Notes ?? string.Empty);
		if (note == null)
			return;
		foreach (MailItem mail in list)
		{
			mail.Notes = string.IsNullOrWhiteSpace(note) ? null : note;
			mail.Save();
		}
	}
}
