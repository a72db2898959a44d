using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;
using MailClient.UI.Forms;
using ContentType = MailClient.Mail.ContentType;

namespace MailClient.UI.Mail;

/// <summary>
/// Operations on messages that do not depend on a window: how a message body is shown (the best
/// representation made into a page, with or without the program's styles, for the screen or for
/// print), and changes of stored messages (subject, attachments, send time, read receipts).
/// </summary>
public class BaseCommonOperations
{
	private static readonly Regex StyleElement = new(@"<style\b[^>]*>.*?</style\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex Anchor = new(@"<a\b[^>]*>(.*?)</a\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.Compiled);
	private static readonly Regex HeadStart = new(@"<head\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	private static readonly Regex HtmlStart = new(@"<html\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	protected BaseCommonOperations()
	{
	}

	#region Display information

	/// <summary>
	/// The part that holds the message's body (HTML preferred, or plain text when asked for) and
	/// the handler registered for its kind.
	/// </summary>
	/// <param name="view">The message.</param>
	/// <param name="preferPlainText">Plain text is preferred over HTML.</param>
	/// <param name="mainPart">The body part, or null for a message without a body.</param>
	/// <param name="isPlainText">True when the body part is plain text.</param>
	public static IDisplayHandler GetBestDisplayHandler(MailView view, bool preferPlainText, out IMimePart mainPart, out bool isPlainText)
	{
		mainPart = GetBestPart(view, preferPlainText);
		isPlainText = mainPart != null && IsMediaType(mainPart, "text/plain");
		string mediaType = mainPart?.ContentType.MediaType ?? "text/plain";
		return DisplayHandlerRegistry.HandlerRegistry.Get(mediaType) ?? new GenericHandler();
	}

	/// <summary>The body as a page, with the program's styles for messages.</summary>
	public static BestInformation GetBestDisplayInformation(MailView view, bool plainText)
		=> Build(view, plainText, plainText ? MailCss.CssType.InternalPlain : MailCss.CssType.InternalHtml, keepMessageStyles: true, keepLinks: true);

	/// <summary>
	/// The body as a page without the program's styles. The message's own style sheets are kept
	/// only when <paramref name="keepMessageStyles"/> is set.
	/// </summary>
	public static BestInformation GetBestDisplayInformationWithoutStyles(MailView view, bool plainText, bool keepMessageStyles)
		=> Build(view, plainText, null, keepMessageStyles, keepLinks: true);

	/// <summary>The body as a page for printing; links become plain text unless <paramref name="keepLinks"/>.</summary>
	public static BestInformation GetBestDisplayInformationForPrint(MailView view, bool plainText, bool keepLinks)
		=> Build(view, plainText, MailCss.CssType.Print, keepMessageStyles: true, keepLinks);

	private static IMimePart GetBestPart(MailView view, bool preferPlainText)
	{
		var body = view?.Bodies.FirstOrDefault();
		if (body == null || body.Representations.Count == 0)
			return null;
		var types = preferPlainText ? new[] { "text/plain", "text/html" } : new[] { "text/html", "text/plain" };
		return body.GetBestRepresentation(types) ?? body.Representations[0];
	}

	private static bool IsMediaType(IMimePart part, string mediaType)
		=> string.Equals(part.ContentType.MediaType, mediaType, StringComparison.OrdinalIgnoreCase);

	/// <summary>The text of a part, decoded with its charset.</summary>
	public static string ReadPartText(IMimePart part)
	{
		using var stream = part.ContentStream;
		using var reader = new StreamReader(stream, CharsetEncoding.GetEncoding(part.ContentType.CharSet), true);
		return reader.ReadToEnd();
	}

	private static BestInformation Build(MailView view, bool plainText, MailCss.CssType? css, bool keepMessageStyles, bool keepLinks)
	{
		var part = GetBestPart(view, plainText);
		string partPath = part == null ? null : view.MimePartView;

		if (part == null)
			return new BestInformation("text/html; charset=utf-8", MakePage(string.Empty, css), null, null, string.Empty);

		bool isText = part.ContentType.Type.Equals("text", StringComparison.OrdinalIgnoreCase);
		if (!isText)
		{
			// A body that is not text (an image) is shown as it is.
			using var stream = part.ContentStream;
			using var reader = new StreamReader(stream, Encoding.GetEncoding("iso-8859-1"));
			return new BestInformation(part.ContentType.ToString(), reader.ReadToEnd(), part, partPath, null);
		}

		string bodyText = ReadPartText(part);
		string page;
		if (IsMediaType(part, "text/html"))
		{
			if (plainText)
			{
				page = MakePage(MailClient.HtmlConversion.HtmlConversion.MakePlainHtmlFragment(bodyText), css);
			}
			else
			{
				string html = keepMessageStyles ? bodyText : StyleElement.Replace(bodyText, string.Empty);
				if (!keepLinks)
					html = Anchor.Replace(html, "$1");
				page = InsertStyle(html, css);
			}
		}
		else
		{
			var fragment = new StringBuilder();
			fragment.Append("<div class=\"plain\" style=\"white-space: pre-wrap\">");
			string escaped = MailClient.HtmlConversion.HtmlConversion.HtmlEscape(bodyText);
			if (keepLinks)
				MailClient.HtmlConversion.HtmlConversion.MakeLinksInHtmlFragment(fragment, escaped);
			else
				fragment.Append(escaped);
			fragment.Append("</div>");
			page = MakePage(fragment.ToString(), css);
		}
		return new BestInformation("text/html; charset=utf-8", page, part, partPath, bodyText);
	}

	private static string CssText(MailCss.CssType? css) => css.HasValue ? MailCss.Provider.GetCssText(css.Value) : null;

	private static string MakePage(string bodyHtml, MailCss.CssType? css)
	{
		var page = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\">");
		string cssText = CssText(css);
		if (!string.IsNullOrEmpty(cssText))
			page.Append("<style id=\"").Append(MailCss.InternalCssId).Append("\">").Append(cssText).Append("</style>");
		page.Append("</head><body>").Append(bodyHtml).Append("</body></html>");
		return page.ToString();
	}

	/// <summary>Puts the program's style sheet first in the page's head, so the message's own styles win.</summary>
	private static string InsertStyle(string html, MailCss.CssType? css)
	{
		string cssText = CssText(css);
		string charset = "<meta charset=\"utf-8\">";
		string style = string.IsNullOrEmpty(cssText) ? string.Empty : "<style id=\"" + MailCss.InternalCssId + "\">" + cssText + "</style>";
		var head = HeadStart.Match(html);
		if (head.Success)
			return html.Insert(head.Index + head.Length, charset + style);
		var root = HtmlStart.Match(html);
		if (root.Success)
			return html.Insert(root.Index + root.Length, "<head>" + charset + style + "</head>");
		return "<html><head>" + charset + style + "</head><body>" + html + "</body></html>";
	}

	#endregion

	#region Dates, conversations, attachments

	/// <summary>The date shown for a message: when it was received, or when it was sent (written) for one that was not.</summary>
	public static DateTime GetMailUIDate(IMail mail)
	{
		if (mail is MailItem item && item.ReceivedDate != DateTime.MinValue && !item.Flags.HasFlag(MailFlags.Outgoing))
			return DateTime.SpecifyKind(item.ReceivedDate, DateTimeKind.Utc);
		var date = mail?.Envelope.OriginationDate;
		if (date.HasValue && date.Value != DateTime.MinValue)
			return date.Value.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(date.Value, DateTimeKind.Utc) : date.Value.ToUniversalTime();
		return mail is MailItem stored ? DateTime.SpecifyKind(stored.ReceivedDate, DateTimeKind.Utc) : DateTime.UtcNow;
	}

	/// <summary>
	/// True when the message (or, for a conversation, any of the given messages) has attachments.
	/// </summary>
	public static bool HasAttachments<T>(IMail mail, IEnumerable<T> items) where T : class
	{
		if (items != null)
			return items.OfType<IMail>().Any(HasAttachments);
		return mail != null && HasAttachments(mail);
	}

	private static bool HasAttachments(IMail mail)
		=> mail is MailItem item ? item.HasAttachments || item.Attachments.Any() : mail.Attachments.Any();

	/// <summary>The conversation of a stored message: the messages of its account with the same conversation id, oldest first.</summary>
	public static ConversationItem GetConversation(MailItem mail)
	{
		string id = mail?.ConversationId;
		if (string.IsNullOrEmpty(id))
			return null;

		IEnumerable<Folder> folders = mail.Folder?.Account is IAccountWithFolder account
			? account.FolderCache.Folders
			: mail.Folder != null ? new[] { mail.Folder } : Array.Empty<Folder>();
		var messages = folders
			.Where(f => (f.Type & FolderType.Mail) != 0 && f.IsPhysical)
			.SelectMany(f => f.MailItems)
			.Where(m => string.Equals(m.ConversationId, id, StringComparison.Ordinal))
			.Distinct()
			.OrderBy(m => m.ReceivedDate)
			.ToList();
		if (!messages.Contains(mail))
			messages.Add(mail);
		return new ConversationItem(id, messages);
	}

	#endregion

	#region Changes of stored messages

	/// <summary>Sets when a message waiting in the outbox is sent (UTC).</summary>
	public static void ChangeSendDateTime(MailItem message, DateTime sendAfterUtc)
	{
		if (message == null)
			throw new ArgumentNullException(nameof(message));
		message.BeginUpdate();
		message.UpdateSendAfter(sendAfterUtc.Kind == DateTimeKind.Local ? sendAfterUtc.ToUniversalTime() : sendAfterUtc);
		message.EndUpdate();
	}

	/// <summary>
	/// Gives a stored message a new subject. The message is stored again (servers keep messages
	/// unchanged), with its flags, categories and dates, and the old one is deleted. Returns the
	/// new message.
	/// </summary>
	public static MailItem ChangeSubjectAsync(MailItem mail, string subject, CancellationToken cancellationToken)
	{
		return Rewrite(mail, message => message.Subject = subject ?? string.Empty, cancellationToken);
	}

	/// <summary>
	/// Removes attachments from a stored message; a short note in the message tells which were
	/// removed. The message is stored again and the old one deleted.
	/// </summary>
	public static MailItem RemoveAttachments(MailItem mail, IEnumerable<Attachment> attachments, CancellationToken cancellationToken)
	{
		var names = new HashSet<string>((attachments ?? Enumerable.Empty<Attachment>()).Select(a => a.FileName ?? a.DisplayName).Where(n => !string.IsNullOrEmpty(n)), StringComparer.OrdinalIgnoreCase);
		if (names.Count == 0)
			return mail;

		return Rewrite(mail, message =>
		{
			var removed = new List<string>();
			foreach (var attachment in message.Attachments.ToList())
			{
				string name = attachment is MimeKit.MimePart part ? part.FileName : attachment.ContentType?.Name;
				if (name == null || !names.Contains(name))
					continue;
				RemoveEntity(message.Body, attachment);
				removed.Add(name);
			}
			if (removed.Count > 0 && message.Body is MimeKit.Multipart multipart)
			{
				multipart.Add(new MimeKit.TextPart("plain")
				{
					Text = "The following attachments were removed from this message: " + string.Join(", ", removed),
				});
			}
		}, cancellationToken);
	}

	private static bool RemoveEntity(MimeKit.MimeEntity container, MimeKit.MimeEntity entity)
	{
		if (container is not MimeKit.Multipart multipart)
			return false;
		if (multipart.Remove(entity))
			return true;
		return multipart.Any(child => RemoveEntity(child, entity));
	}

	/// <summary>Stores a changed copy of the message in place of the message.</summary>
	private static MailItem Rewrite(MailItem mail, Action<MimeKit.MimeMessage> change, CancellationToken cancellationToken)
	{
		if (mail == null)
			throw new ArgumentNullException(nameof(mail));
		var folder = mail.Folder ?? throw new InvalidOperationException("The message is not stored in a folder.");

		MimeKit.MimeMessage message;
		using (var source = new MailView(mail).Stream)
			message = MimeKit.MimeMessage.Load(source, cancellationToken);
		change(message);

		byte[] bytes;
		using (var target = new MemoryStream())
		{
			message.WriteTo(target, cancellationToken);
			bytes = target.ToArray();
		}

		var changed = new MailItem(new MailParser(bytes), mail.AccountId ?? string.Empty, mail.ReceivedDate,
			mail.NotifyWhenReplied, mail.NotifyWhenNotReplied, mail.CategoryNames, mail.Classification)
		{
			Flags = mail.Flags,
			Notes = mail.Notes,
		};
		cancellationToken.ThrowIfCancellationRequested();
		folder.MailItems.Add(changed, cancellationToken);
		folder.MailItems.Remove(mail);
		return changed;
	}

	/// <summary>
	/// Marks messages read before they are moved, when they go to the trash or the junk folder
	/// and the user wants messages moved there marked read.
	/// </summary>
	public static void MarkAsReadIfNecessary(AccountManager accountManager, IEnumerable<MailItem> mails, Folder targetFolder, MailClient.Settings.Settings settings)
	{
		if (targetFolder == null || mails == null || !settings.MarkMessagesReadMovedToTrash)
			return;
		if (!targetFolder.IsSpamOrTrashFolder())
			return;
		foreach (var group in mails.Where(m => m.IsUnread && m.Folder != null).GroupBy(m => m.Folder))
			group.Key.MailItems.MarkAsRead(group.ToList());
	}

	/// <summary>
	/// Sends the read receipt a message asks for (to its Disposition-Notification-To address):
	/// the receipt is put in the outbox of the account that received the message (or the given
	/// account) and sent at once when the user wants messages sent immediately.
	/// </summary>
	public static void SendReadReceipt(MailItem message, MailAccount fallbackAccount, string text, bool sendImmediately)
	{
		if (message == null)
			throw new ArgumentNullException(nameof(message));
		string to = message.Headers["Disposition-Notification-To"];
		if (string.IsNullOrWhiteSpace(to) || !MailAddressCollection.TryParseFromDisplay(to, out var recipients) || recipients.Count == 0)
			throw new ArgumentException("The message does not ask for a read receipt.");

		var account = message.GetMailAccount() ?? fallbackAccount ?? throw new ArgumentException("No account can send the read receipt.");
		var outbox = account.GetSpecialFolder(SpecialFolderType.Outbox) ?? throw new ArgumentException("The account has no outbox.");
		var from = account.MailConfiguration.EmailAddress;

		var receipt = new MimeKit.MimeMessage();
		receipt.From.Add(new MimeKit.MailboxAddress(from.Name ?? string.Empty, from.Address));
		foreach (var recipient in recipients)
			receipt.To.Add(new MimeKit.MailboxAddress(recipient.Name ?? string.Empty, recipient.Address));
		receipt.Subject = "Read: " + (message.Envelope.Subject ?? string.Empty);
		if (message.Envelope.MessageId != null)
			receipt.InReplyTo = message.Envelope.MessageId.ToString();

		var report = new MimeKit.Multipart("report");
		report.ContentType.Parameters.Add("report-type", "disposition-notification");
		report.Add(new MimeKit.TextPart("plain") { Text = (text ?? string.Empty) + "\r\n\r\nSubject: " + message.Envelope.Subject + "\r\nDate: " + GetMailUIDate(message).ToLocalTime() });
		var disposition = new MimeKit.MimePart("message", "disposition-notification")
		{
			Content = new MimeKit.MimeContent(new MemoryStream(Encoding.ASCII.GetBytes(
				"Final-Recipient: rfc822;" + from.Address + "\r\n"
				+ (message.Envelope.MessageId != null ? "Original-Message-ID: " + message.Envelope.MessageId + "\r\n" : string.Empty)
				+ "Disposition: manual-action/MDN-sent-manually; displayed\r\n"))),
		};
		report.Add(disposition);
		receipt.Body = report;

		byte[] bytes;
		using (var stream = new MemoryStream())
		{
			receipt.WriteTo(stream);
			bytes = stream.ToArray();
		}

		var outgoing = new MailItem(new MailParser(bytes)) { Flags = MailFlags.Outgoing | MailFlags.LocallyComposed | MailFlags.Seen };
		outbox.MailItems.Add(outgoing);

		message.BeginUpdate();
		message.Flags |= MailFlags.DispositionNotificationSent;
		message.EndUpdate();

		if (sendImmediately)
			account.Send();
	}

	#endregion

	/// <summary>
	/// The script that shows, in the header of the displayed message <paramref name="messageId"/>,
	/// what its signature and encryption say: "signed by" and "encrypted" with links to their
	/// details, or the warnings when they have problems (or the prompt for the password of the
	/// private key). With <paramref name="addControl"/> false the marks are first hidden, so the
	/// script also updates marks shown before.
	/// </summary>
	public static string GetCryptoJS(ICryptographicDecoder decoder, string messageId, bool addControl)
	{
		var info = decoder?.Info;
		string id = MailClient.HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId ?? string.Empty);
		var script = new StringBuilder();
		script.Append("if (typeof(showAdditionalInfo) !== 'undefined' && typeof(hideAdditionalInfo) !== 'undefined') {");
		if (!addControl)
		{
			foreach (string block in new[] { "info_signed", "info_signature_warning", "info_encrypted", "info_encryption_warning", "info_encryption_password" })
				script.Append("hideAdditionalInfo('").Append(id).Append("', '").Append(block).Append("');");
		}

		if (info != null)
		{
			var signature = info.Signature;
			if (info.IsSigned && signature != null)
			{
				if (signature.IsValid && (signature.Problems == null || signature.Problems.Count == 0))
				{
					string signer = string.IsNullOrEmpty(signature.SignerAddress) ? signature.SignerName
						: string.IsNullOrEmpty(signature.SignerName) || signature.SignerName == signature.SignerAddress ? signature.SignerAddress
						: signature.SignerName + " <" + signature.SignerAddress + ">";
					string html = "<a href='info:signed_by/'>Signed</a>" + (string.IsNullOrEmpty(signer) ? string.Empty : " by " + System.Net.WebUtility.HtmlEncode(signer));
					AppendShow(script, id, "info_signed", html);
				}
				else
				{
					AppendShow(script, id, "info_signature_warning", null);
				}
			}

			var encryption = info.Encryption;
			if (info.IsEncrypted && encryption != null)
			{
				if (encryption.EncryptionDecoded)
					AppendShow(script, id, "info_encrypted", "<a href='info:encrypted/'>Encrypted</a>");
				else if (encryption.EncryptionCertificatePasswordNeeded)
					AppendShow(script, id, "info_encryption_password", null);
				else
					AppendShow(script, id, "info_encryption_warning", null);
			}
		}
		script.Append("}");
		return script.ToString();
	}

	private static void AppendShow(StringBuilder script, string id, string block, string html)
	{
		script.Append("showAdditionalInfo('").Append(id).Append("', '").Append(block).Append('\'');
		if (html != null)
			script.Append(", '").Append(MailClient.HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(html)).Append('\'');
		script.Append(");");
	}

	/// <summary>An inline attachment (an embedded part with its Content-ID, named and typed as given) whose content is read from the stream.</summary>
	public static Attachment CreateInlineAttachmentFromStream(Stream stream, string fileName, string mediaType, string? contentId)
	{
		var part = new MailComposer.MimePart(stream)
		{
			MediaType = string.IsNullOrEmpty(mediaType) ? "application/octet-stream" : mediaType,
			Name = fileName,
			ContentDisposition = new ContentDisposition("inline") { FileName = fileName },
			ContentId = contentId,
		};
		return new MimePartAttachment(part);
	}

	/// <summary>
	/// Measures the message with the attachments of the compose window. No account or setting holds a
	/// server limit, so only the soft limit applies: above the size kept under "LargeMessageSoftLimitMB"
	/// (25 MB when unset) a message counts as large while the large-message notice is on.
	/// <paramref name="maximumSize"/> is the limit in bytes.
	/// </summary>
	public static CheckMailSizeResult CheckMailSize(MailItem mail, IEnumerable<Attachment> attachments, MailAccount? account, MailClient.Settings.Settings settings, out long maximumSize)
	{
		maximumSize = (long)settings.GetDynamicKeyIntValue("LargeMessageSoftLimitMB", 25) * 1024 * 1024;
		long size = mail.Size + attachments.Sum(a => a.Size);
		if (settings.NotifyLargeMessageOnSend && size > maximumSize)
		{
			return CheckMailSizeResult.ReachedSoftLimit;
		}
		return CheckMailSizeResult.SendingWithoutLimit;
	}
}
