using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using MailClient.Utils;
using MailClient.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;
using MailClient.UI.Mail;
using MailClient.UI.Mail.Composing;

namespace MailClient.UI.Forms;

/// <summary>
/// Writes the first body of an answer or a forward: the template's text (or an empty line to type
/// in), the signature, then a header telling who wrote what and when, and the original message
/// (quoted for an answer, as it was for a forward). The editor's scripts find the parts by their
/// marks: the signature by its id, the header by x-em-replyforwardheader and the original by
/// x-em-quote.
/// </summary>
public class MessageResponseComposer
{
	private readonly SendResponseType responseType;
	private readonly IMail decodedMail;
	private readonly ReplyForwardStyle style;
	private readonly Template template;
	private readonly Snippet signature;

	/// <summary>
	/// A composer of one answer or forward. The format, signature position, program signature and
	/// style sheets are taken for the callers; the body is written as
	/// <see cref="CreateHtmlMessageResponseAsTemporaryFile"/> writes it.
	/// </summary>
	public MessageResponseComposer(SendResponseType responseType, IMail decodedMail, ReplyForwardStyle style, MessageFormatType messageFormat, Template template, Snippet signature,
		MailClient.Accounts.Mail.SignaturePosition signaturePosition, bool appendEmSignature, MailCss.IMailCssHandler cssProvider)
	{
		this.responseType = responseType;
		this.decodedMail = decodedMail;
		this.style = style;
		this.template = template;
		this.signature = signature;
	}

	/// <summary>
	/// The body of the answer or forward in a temporary file; <paramref name="anyMessageDecrypted"/>
	/// tells whether text the original had encrypted now stands in it unencrypted.
	/// </summary>
	public Stream ComposeReplyForwardOrMapi(MailClient.Settings.Settings settings, MailClient.UI.Security.IPassphraseSourceUIInteraction passphraseInteraction, MailClient.Security.SecurityManager securityManager,
		MailClient.UI.Security.PassphraseSource passphraseSource, DefaultFontStyleProvider fontStyleProvider, out bool anyMessageDecrypted)
	{
		return CreateHtmlMessageResponseAsTemporaryFile(decodedMail, responseType, null!, style, template, signature, out anyMessageDecrypted);
	}

	/// <summary>
	/// The body of the answer or forward, written to a temporary file that is deleted when the stream
	/// is closed. <paramref name="encryptionWarning"/> tells whether text the original had encrypted
	/// now stands in the body unencrypted. (The window and the sending address are taken for the
	/// callers; the body is written without them.)
	/// </summary>
	public static Stream CreateHtmlMessageResponseAsTemporaryFile(IMail decodedMail, SendResponseType responseType, IWin32Window parentWindow, ReplyForwardStyle style, Template template, Snippet signature, out bool encryptionWarning, MailAddress sendingMailAddressForFooter = null)
	{
		encryptionWarning = false;
		var html = new StringBuilder();
		html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\">");
		if (!string.IsNullOrEmpty(template?.Styles))
		{
			html.Append("<style type=\"text/css\">").Append(template.Styles).Append("</style>");
		}
		if (!string.IsNullOrEmpty(signature?.Styles))
		{
			html.Append("<style type=\"text/css\" title=\"signatureStyle\">").Append(signature.Styles).Append("</style>");
		}
		html.Append("</head><body>");

		if (responseType is SendResponseType.EditAsNew or SendResponseType.Edit or SendResponseType.Draft or SendResponseType.Open)
		{
			// A message opened again keeps its own body, with nothing added.
			html.Append(GetBodyHtml(decodedMail, out encryptionWarning));
		}
		else
		{
			html.Append(template != null ? template.Body : "<p><br></p>");

			string signatureCode = BaseSnippetList.GetSignatureCode(signature);
			if (!string.IsNullOrEmpty(signatureCode))
			{
				html.Append("<div id=\"signature\">").Append(signatureCode).Append("</div>");
			}

			bool forward = responseType is SendResponseType.Forward or SendResponseType.ForwardMessage;
			// A forward that carries the original as an attachment quotes nothing.
			if (!(forward && style is ReplyForwardStyle.Attachment or ReplyForwardStyle.AttachAndDelete))
			{
				html.Append("<br><div x-em-replyforwardheader=\"1\">").Append(forward ? GetForwardHeader(decodedMail) : GetReplyHeader(decodedMail)).Append("</div>");
				string original = GetBodyHtml(decodedMail, out encryptionWarning);
				html.Append(forward
					? "<div x-em-quote=\"1\">" + original + "</div>"
					: "<blockquote type=\"cite\" x-em-quote=\"1\">" + original + "</blockquote>");
			}
		}
		html.Append("</body></html>");

		string path = TemporaryFilesManager.GetTemporaryFileName(Guid.NewGuid().ToString("N") + ".html");
		var stream = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, 4096, FileOptions.DeleteOnClose);
		byte[] bytes = Encoding.UTF8.GetBytes(html.ToString());
		stream.Write(bytes, 0, bytes.Length);
		stream.Position = 0;
		return stream;
	}

	/// <summary>
	/// A message holding the body (HTML) under the envelope of the original, with the parts of the
	/// original that its images refer to, so the editor can show them.
	/// </summary>
	public static IMail CreateDummyHtmlMail(Stream htmlStream, IMail decodedMail)
	{
		var body = new MailComposer.MimePart(htmlStream) { MediaType = "text/html", CharSet = "utf-8" };
		List<IMimePart> related = EnumerateParts(decodedMail.MimeStructure).Where(p => !string.IsNullOrEmpty(p.ContentId)).ToList();
		if (related.Count == 0)
		{
			return new MailComposer(decodedMail.Envelope, body);
		}
		var container = new MailComposer.MimePart(Array.Empty<byte>()) { MediaType = "multipart/related" };
		container.Subparts.Add(body);
		container.Subparts.AddRange(related);
		return new MailComposer(decodedMail.Envelope, container);
	}

	private static IEnumerable<IMimePart> EnumerateParts(IMimePart? part)
	{
		if (part == null)
		{
			yield break;
		}
		yield return part;
		foreach (IMimePart subpart in part.Subparts)
		{
			foreach (IMimePart inner in EnumerateParts(subpart))
			{
				yield return inner;
			}
		}
	}

	/// <summary>
	/// The inner HTML of the original's body; plain text is escaped with its line breaks kept.
	/// </summary>
	private static string GetBodyHtml(IMail mail, out bool decrypted)
	{
		var view = new MailView(mail);
		BestInformation information = BaseCommonOperations.GetBestDisplayInformationWithoutStyles(view, false, true);
		decrypted = information.MainPart != null && !ReferenceEquals(information.MainPart, mail.MimeStructure) && IsEncrypted(mail.MimeStructure);
		if (information.IsPlainText)
		{
			return "<div style=\"white-space: pre-wrap\">" + WebUtility.HtmlEncode(information.BodyText ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "<br>") + "</div>";
		}
		var document = new HtmlDocument();
		document.LoadHtml(information.BodyText ?? information.Content);
		HtmlNode? body = document.DocumentNode.SelectSingleNode("//body");
		return body != null ? body.InnerHtml : document.DocumentNode.OuterHtml;
	}

	private static bool IsEncrypted(IMimePart? part)
	{
		string? mediaType = part?.ContentType?.MediaType;
		return string.Equals(mediaType, "multipart/encrypted", StringComparison.OrdinalIgnoreCase)
			|| string.Equals(mediaType, "application/pkcs7-mime", StringComparison.OrdinalIgnoreCase)
			|| string.Equals(mediaType, "application/x-pkcs7-mime", StringComparison.OrdinalIgnoreCase);
	}

	private static string GetReplyHeader(IMail mail)
	{
		IMailEnvelope envelope = mail.Envelope;
		string date = envelope.OriginationDate.ToLocalTime().ToString("f", CultureInfo.CurrentCulture);
		string from = envelope.From?.ToDisplayString() ?? string.Empty;
		return WebUtility.HtmlEncode(string.Format(CultureInfo.CurrentCulture, Resources.UI.Forms.ComposeReplyHeader, date, from));
	}

	private static string GetForwardHeader(IMail mail)
	{
		IMailEnvelope envelope = mail.Envelope;
		var header = new StringBuilder();
		header.Append(WebUtility.HtmlEncode(Resources.UI.Forms.ComposeForwardHeader)).Append("<br>");
		AppendField(header, Resources.UI.Forms.ComposeForwardSubject, envelope.Subject);
		AppendField(header, Resources.UI.Forms.ComposeForwardDate, envelope.OriginationDate.ToLocalTime().ToString("f", CultureInfo.CurrentCulture));
		AppendField(header, Resources.UI.Forms.ComposeForwardFrom, envelope.From?.ToDisplayString());
		AppendField(header, Resources.UI.Forms.ComposeForwardTo, envelope.To != null ? string.Join(", ", envelope.To.Select(a => a.ToDisplayString())) : null);
		if (envelope.CC != null && envelope.CC.Count > 0)
		{
			AppendField(header, Resources.UI.Forms.ComposeForwardCc, string.Join(", ", envelope.CC.Select(a => a.ToDisplayString())));
		}
		return header.ToString();
	}

	private static void AppendField(StringBuilder header, string name, string? value)
	{
		header.Append("<b>").Append(WebUtility.HtmlEncode(name)).Append("</b> ").Append(WebUtility.HtmlEncode(value ?? string.Empty)).Append("<br>");
	}
}
