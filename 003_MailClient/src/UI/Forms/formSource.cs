using System.Text;
using System.Windows.Forms;
using MailClient.Mail;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Forms;

/// <summary>
/// Shows the source of an item as text: a mail with its headers, the headers alone, a contact
/// as a vCard.
/// </summary>
public class formSource : Form
{
	private formSource(string title, string text)
	{
		Text = title;
		StartPosition = FormStartPosition.CenterScreen;
		ClientSize = new System.Drawing.Size(720, 560);
		var textBox = new TextBox
		{
			Dock = DockStyle.Fill,
			Multiline = true,
			ReadOnly = true,
			WordWrap = false,
			ScrollBars = ScrollBars.Both,
			Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9f),
			Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n"),
		};
		Controls.Add(textBox);
	}

	/// <summary>
	/// The window of the contact as a vCard.
	/// </summary>
	public static formSource CreateVCardView(ContactItem contact)
	{
		return new formSource(contact.Caption, contact.GetCard(new Version(3, 0)).Compose());
	}

	/// <summary>
	/// The window of the whole message (null when there is no mail).
	/// </summary>
	public static formSource? CreateMailSourceView(IMail? mail)
	{
		if (mail == null)
			return null;
		using Stream stream = new MailView(mail).Stream;
		using var reader = new StreamReader(stream, Encoding.UTF8);
		return new formSource(mail.Envelope.Subject, reader.ReadToEnd());
	}

	/// <summary>
	/// The window of the headers of the message (null when there is no mail).
	/// </summary>
	public static formSource? CreateMailHeaderView(IMail? mail)
	{
		if (mail == null)
			return null;
		var text = new StringBuilder();
		foreach (KeyValuePair<string, string> header in mail.Headers)
			text.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
		return new formSource(mail.Envelope.Subject, text.ToString());
	}
}
