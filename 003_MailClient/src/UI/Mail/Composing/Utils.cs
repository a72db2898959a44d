using System.Text;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Storage.Application.Snippet;
using MailClient.Storage.Application.Template;

namespace MailClient.UI.Mail.Composing;

/// <summary>
/// Helpers of the compose window: which account and address a new message is sent from, and the
/// first document of the editor.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Picks the account and sender address of a message. An account given by the caller is kept;
	/// for an answer or a forward, the account that owns the original (or one of whose addresses the
	/// original was sent to) is taken; else the default account. The address is the one of the
	/// account the original was sent to, else the account's own.
	/// </summary>
	public static void DetectAccountAndAddress(IMail? originalMail, SendResponseType sendResponseType, AccountManager accountManager, MailClient.Settings.Settings settings, ref MailAccount? mailAccount, out MailAddress? address)
	{
		var recipients = new List<MailAddress>();
		if (originalMail != null && sendResponseType != SendResponseType.New && sendResponseType != SendResponseType.NewExternal && sendResponseType != SendResponseType.NewMapi)
		{
			IMailEnvelope envelope = originalMail.Envelope;
			// A draft or a sent message is answered from the address it was sent from.
			if (sendResponseType is SendResponseType.Draft or SendResponseType.Edit or SendResponseType.EditAsNew or SendResponseType.Open)
			{
				recipients.Add(envelope.From);
			}
			recipients.AddRange(envelope.To ?? Enumerable.Empty<MailAddress>());
			recipients.AddRange(envelope.CC ?? Enumerable.Empty<MailAddress>());
			recipients.AddRange(envelope.Bcc ?? Enumerable.Empty<MailAddress>());
			recipients.RemoveAll(r => r == null);

			mailAccount ??= AccountUtils.GetMailAccount(originalMail);
			if (mailAccount == null || !mailAccount.CanSend)
			{
				mailAccount = AccountUtils.GetMailAccountByAddress(accountManager, recipients, a => a.CanSend) ?? mailAccount;
			}
		}

		mailAccount ??= accountManager.DefaultLocalAccount;

		MailAccount account = mailAccount;
		address = recipients.Select(r => account.MailAddresses.FirstOrDefault(m => string.Equals(m.Address, r.Address, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(m => m != null)
			?? account.MailConfiguration.EmailAddress;
	}

	/// <summary>
	/// The first document of the editor: the body (HTML), then the template's body, then the signature
	/// in its own block; the styles of the template and of the signature go into the head, after the
	/// composer's CSS.
	/// </summary>
	public static Stream GetDocumentWithTemplateAndSignature(Template? template, Snippet? signature, string bodyHtml, MailCss.IMailCssHandler cssProvider, bool appendEmSignature)
	{
		var html = new StringBuilder();
		html.Append("<!DOCTYPE html><html><head><meta charset=\"utf-8\">");
		html.Append("<style type=\"text/css\">").Append(cssProvider.GetCssText(MailCss.CssType.Send)).Append("</style>");
		if (!string.IsNullOrEmpty(template?.Styles))
		{
			html.Append("<style type=\"text/css\">").Append(template!.Styles).Append("</style>");
		}
		if (!string.IsNullOrEmpty(signature?.Styles))
		{
			html.Append("<style type=\"text/css\" title=\"signatureStyle\">").Append(signature!.Styles).Append("</style>");
		}
		html.Append("</head><body>");
		html.Append(bodyHtml ?? string.Empty);
		if (template != null)
		{
			html.Append(template.Body);
		}
		string signatureCode = BaseSnippetList.GetSignatureCode(signature, appendEmSignature ? MailClient.Resources.UI.Mail.EmSignature : null);
		if (!string.IsNullOrEmpty(signatureCode))
		{
			html.Append("<br><div id=\"signature\">").Append(signatureCode).Append("</div>");
		}
		html.Append("</body></html>");
		return new MemoryStream(Encoding.UTF8.GetBytes(html.ToString()), false);
	}

	/// <summary>
	/// The body of an outgoing message built from the editor's HTML: for plain text one text part;
	/// else the text and the HTML as alternatives (with the alternative parts given, such as a
	/// calendar), the HTML together with the parts its images refer to; and the attachments beside
	/// the body. A mass-mail recipient fills the variables of the text. Cloud attachments add no
	/// part: the links to them are already in the HTML. (Drafts and fail-safe saves are built alike.)
	/// </summary>
	public static MailClient.UI.Forms.MailParts CreateMailParts(string innerHtml, MessageFormatType messageFormat, bool failSafe, bool draft, List<IMimePart> embeddedParts, List<IMimePart> attachedParts, List<IMimePart> alternativeParts, List<CloudAttachment> cloudAttachments, MassMailRecipient? variableReplaceObject, MailClient.UI.MassMail.VariableContainer variableContainer)
	{
		string html = innerHtml ?? string.Empty;
		if (variableReplaceObject != null)
		{
			html = MailClient.UI.MassMail.CommonOperations.ReplaceVariables(html, true, variableReplaceObject.Contact, variableContainer);
		}

		MailComposer.MimePart textPart = CreateTextPart("text/plain", HtmlConversion.HtmlConversion.MakePlainText(html));
		MailComposer.MimePart body;
		if (messageFormat == MessageFormatType.PlainText)
		{
			body = textPart;
		}
		else
		{
			MailComposer.MimePart htmlPart = CreateTextPart("text/html", html);
			IMimePart htmlWithImages = htmlPart;
			if (embeddedParts != null && embeddedParts.Count > 0)
			{
				var related = new MailComposer.MimePart(Array.Empty<byte>()) { MediaType = "multipart/related" };
				related.Subparts.Add(htmlPart);
				related.Subparts.AddRange(embeddedParts);
				htmlWithImages = related;
			}
			body = new MailComposer.MimePart(Array.Empty<byte>()) { MediaType = "multipart/alternative" };
			body.Subparts.Add(textPart);
			body.Subparts.Add(htmlWithImages);
			if (alternativeParts != null)
			{
				body.Subparts.AddRange(alternativeParts);
			}
		}

		if (attachedParts == null || attachedParts.Count == 0)
		{
			return new MailClient.UI.Forms.MailParts(body);
		}
		var mixed = new MailComposer.MimePart(Array.Empty<byte>()) { MediaType = "multipart/mixed" };
		mixed.Subparts.Add(body);
		mixed.Subparts.AddRange(attachedParts);
		return new MailClient.UI.Forms.MailParts(mixed);
	}

	private static MailComposer.MimePart CreateTextPart(string mediaType, string text)
	{
		return new MailComposer.MimePart(Encoding.UTF8.GetBytes(text))
		{
			MediaType = mediaType,
			CharSet = "utf-8",
			ContentTransferEncoding = ContentTransferEncoding.QuotedPrintable,
		};
	}

	/// <summary>A file a snippet brings along when it is inserted: the folder it lies in and its name.</summary>
	public class SnippetAttachment(string directory, string name)
	{
		public string Directory { get; } = directory;

		public string Name { get; } = name;
	}

	/// <summary>
	/// The files to attach along with a snippet, given its code. Snippets of this edition carry only their HTML
	/// code and no files, so the list is empty.
	/// </summary>
	public static List<SnippetAttachment> GetSnippetAttachments(string snippetCode) => new List<SnippetAttachment>();
}
