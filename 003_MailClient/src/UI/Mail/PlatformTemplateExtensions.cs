using System.Drawing;
using MailClient.Attachments;
using MailClient.Mail;
using MailClient.Storage.Application.Template;
using MailClient.UI.Forms;

namespace MailClient.UI.Mail;

/// <summary>
/// Templates made from messages ("save as template").
/// </summary>
public static class PlatformTemplateExtensions
{
	/// <summary>
	/// A template with the message's subject, recipients, body (HTML; plain text is escaped) and
	/// attachments, named after the subject and in the default font; null for no message.
	/// </summary>
	public static Template? FromMail(IMail? mail)
	{
		if (mail == null)
		{
			return null;
		}
		BestInformation body = BaseCommonOperations.GetBestDisplayInformationWithoutStyles(new MailView(mail), false, false);
		string html = body.IsPlainText
			? MailClient.HtmlConversion.HtmlConversion.HtmlEscape(body.BodyText ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "<br>")
			: body.BodyText ?? body.Content;

		var attachments = new List<IAttachment>();
		foreach (Attachment attachment in mail.Attachments)
		{
			string name = attachment.FileName ?? attachment.DisplayName ?? "attachment";
			using Stream content = attachment.ContentStream;
			attachments.Add(new AttachmentComposer(AttachmentType.File, name, string.Empty, content, null, attachment.MimeType));
		}

		IMailEnvelope envelope = mail.Envelope;
		string subject = envelope.Subject ?? string.Empty;
		Font font = SystemFonts.MessageBoxFont ?? SystemFonts.DefaultFont;
		return new Template(subject, 0, true, html, string.Empty,
			ToDisplay(envelope.To), ToDisplay(envelope.CC), ToDisplay(envelope.Bcc), subject,
			font.FontFamily.Name, (int)Math.Round(font.SizeInPoints), font.Bold, font.Italic, null, null, null, attachments);
	}

	private static string? ToDisplay(MailAddressCollection? addresses)
	{
		return addresses == null || addresses.Count == 0 ? null : string.Join(", ", addresses.Select(a => a.ToDisplayString()));
	}
}
