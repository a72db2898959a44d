using System.Text;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;

namespace MailClient.ThemeEditor.UI.Visualizers.ControlVisualizers;

/// <summary>
/// The sample message of the mail previews (the message form, the category clouds, the new mail
/// notification): a short plain text mail between the sample contacts.
/// </summary>
public static class MailItemProvider
{
	/// <summary>
	/// A new, unstored mail item of the sample message.
	/// </summary>
	public static MailItem GetMailItem()
	{
		return CreateMailItem(Resources.DataProviders.SampleMessage,
			"Janice Wheeler <janice.wheeler@example.com>", "John Doe <john.doe@example.com>",
			DateTime.Now.AddHours(-1),
			"Hello John,\r\n\r\nthe sample message shows how the theme colours a message.\r\n\r\nRegards,\r\nJanice\r\n");
	}

	/// <summary>
	/// A mail item parsed from a plain text message with the given headers and body.
	/// </summary>
	internal static MailItem CreateMailItem(string subject, string from, string to, DateTime date, string body, string? inReplyTo = null, string? messageId = null)
	{
		var text = new StringBuilder();
		text.Append("From: ").Append(from).Append("\r\n");
		text.Append("To: ").Append(to).Append("\r\n");
		text.Append("Subject: ").Append(subject).Append("\r\n");
		text.Append("Date: ").Append(date.ToUniversalTime().ToString("ddd, dd MMM yyyy HH:mm:ss +0000", System.Globalization.CultureInfo.InvariantCulture)).Append("\r\n");
		text.Append("Message-ID: <").Append(messageId ?? Guid.NewGuid().ToString("N") + "@example.com").Append(">\r\n");
		if (inReplyTo != null)
			text.Append("In-Reply-To: <").Append(inReplyTo).Append(">\r\n");
		text.Append("MIME-Version: 1.0\r\n");
		text.Append("Content-Type: text/plain; charset=utf-8\r\n");
		text.Append("Content-Transfer-Encoding: 8bit\r\n");
		text.Append("\r\n");
		text.Append(body);
		return new MailItem(new MailParser(Encoding.UTF8.GetBytes(text.ToString())));
	}
}
