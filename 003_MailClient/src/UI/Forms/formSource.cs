using System.Drawing;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Schedule;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows the source text of an item (its iCalendar text, ...) read-only, in a fixed-width font.
/// </summary>
public class formSource : System.Windows.Forms.Form
{
	public formSource(string title, string source)
	{
		Text = title;
		StartPosition = FormStartPosition.CenterScreen;
		ShowIcon = false;
		ClientSize = new Size(640, 480);
		Controls.Add(new TextBox
		{
			Dock = DockStyle.Fill,
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Both,
			WordWrap = false,
			Font = new Font(FontFamily.GenericMonospace, 9f),
			Text = source.Replace("\r\n", "\n").Replace("\n", "\r\n"),
		});
	}

	/// <summary>
	/// A window with the iCalendar text of the event or task.
	/// </summary>
	public static formSource CreateICalendarView(IScheduleObject item) =>
		new formSource(string.Format(Resources.UI.Forms.SourceViewTitle, item.Summary), item.GetCalendar().Compose());

	/// <summary>
	/// A window with the whole message as it is stored (header fields and MIME body); null without a message.
	/// </summary>
	public static formSource? CreateMailSourceView(IMail? mail)
	{
		if (mail == null)
			return null;
		using var stream = new MailView(mail).Stream;
		return new formSource(string.Format(Resources.UI.Forms.SourceViewTitle, mail.Envelope.Subject), ReadText(stream));
	}

	/// <summary>
	/// A window with the header fields of the message as they are written in it; null without a message.
	/// </summary>
	public static formSource? CreateMailHeaderView(IMail? mail)
	{
		if (mail == null)
			return null;
		using var stream = mail.MimeStructure.HeaderStream;
		return new formSource(string.Format(Resources.UI.Forms.SourceViewTitle, mail.Envelope.Subject), ReadText(stream));
	}

	/// <summary>
	/// A window with the vCard (3.0) text of the contact.
	/// </summary>
	public static formSource CreateVCardView(MailClient.Contact.IContact item) =>
		new formSource(string.Format(Resources.UI.Forms.SourceViewTitle, item.Caption), item.GetCard(new Version(3, 0)).Compose());

	/// <summary>The text of a message stream: UTF-8 (header fields are ASCII; 8-bit bodies are mostly UTF-8).</summary>
	private static string ReadText(System.IO.Stream stream)
	{
		using var reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
		return reader.ReadToEnd();
	}
}
