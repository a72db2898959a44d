using System.Text;
using MailClient.Accounts;
using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Conversation;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Mail;

namespace MailClient.UI.Mail;

/// <summary>
/// Operations on mails that need no user interface.
/// </summary>
public static class BaseCommonOperations
{
	/// <summary>
	/// Whether any of the mails has attachments.
	/// </summary>
	public static bool HasAttachments(object? owner, IEnumerable<MailItem> mails)
	{
		return mails.Any(m => m.HasAttachments);
	}

	/// <summary>
	/// Sets when the mail waiting in the outbox is sent (UTC).
	/// </summary>
	public static void ChangeSendDateTime(MailItem mail, DateTime sendAfterUtc)
	{
		mail.UpdateSendAfter(sendAfterUtc);
		mail.Save();
	}

	/// <summary>
	/// The handler of the body to show: the plain or the HTML representation of the first body
	/// (plain preferred when asked), in mainPart; the other representation in alternativePart.
	/// </summary>
	public static IDisplayHandler GetBestDisplayHandler(MailView view, bool plain, out IMimePart? mainPart, out IMimePart? alternativePart)
	{
		string[] order = plain ? new[] { "text/plain", "text/html" } : new[] { "text/html", "text/plain" };
		MailBody? body = view.Bodies.FirstOrDefault();
		IMimePart? main = body?.GetBestRepresentation(order) ?? body?.Representations.FirstOrDefault();
		mainPart = main;
		alternativePart = body?.Representations.FirstOrDefault(r => r != main && (r.ContentType.MediaType == order[0] || r.ContentType.MediaType == order[1]));
		return (main != null ? DisplayHandlerRegistry.HandlerRegistry?.Get(main.ContentType.MediaType) : null) ?? new GenericHandler();
	}

	/// <summary>
	/// What the view shows of the mail's body (the mail's own styles are not added); an empty
	/// text when the mail has no body. process: see IDisplayHandler.
	/// </summary>
	public static IDisplayInformation GetBestDisplayInformationWithoutStyles(MailView view, bool plain, bool process)
	{
		IDisplayHandler handler = GetBestDisplayHandler(view, plain, out IMimePart? mainPart, out _);
		return mainPart != null ? handler.GetDisplayInformation(mainPart, process) : new TextDisplayInformation(new MailComposer.MimePart(Array.Empty<byte>()));
	}

	/// <summary>
	/// The date shown for the mail (UTC): when it was received for a stored mail, else when it was sent.
	/// </summary>
	public static DateTime GetMailUIDate(IMail mail)
	{
		if (mail is MailItem item)
			return item.ReceivedDate;
		DateTime sent = mail.Envelope.OriginationDate;
		return sent.Kind == DateTimeKind.Local ? sent.ToUniversalTime() : sent;
	}

	/// <summary>
	/// The conversation of the folder that the mail belongs to; null when the mail is in no folder
	/// or belongs to no conversation.
	/// </summary>
	public static ConversationItem? GetConversation(MailItem? mail)
	{
		if (mail?.Folder == null || mail.ConversationId == null)
			return null;
		return ConversationItem.Group(mail.Folder.MailItems.Where(m => m.ConversationId == mail.ConversationId)).FirstOrDefault(c => c.Messages.Contains(mail));
	}

	/// <summary>
	/// Gives the mail a new subject: the stored message is written again with it and replaces the
	/// mail in its folder. Returns the new mail.
	/// </summary>
	public static MailItem ChangeSubjectAsync(MailItem mail, string subject, CancellationToken cancellationToken)
	{
		return RewriteMessage(mail, mail.MimeStructure, subject, cancellationToken);
	}

	/// <summary>
	/// Removes the attachments from the mail: the stored message is written again without them and
	/// replaces the mail in its folder. Returns the new mail.
	/// </summary>
	public static MailItem RemoveAttachments(MailItem mail, IEnumerable<Attachment> attachments, CancellationToken cancellationToken)
	{
		var removed = new HashSet<IMimePart>(attachments.OfType<MimePartAttachment>().Select(a => a.MimePart));
		return RewriteMessage(mail, new FilteredMimePart(mail.MimeStructure, removed), null, cancellationToken);
	}

	/// <summary>
	/// Marks the mails read when they are moved to the trash and the settings ask for it.
	/// </summary>
	public static void MarkAsReadIfNecessary(AccountManager accountManager, IEnumerable<MailItem> mails, Folder targetFolder, Settings.Settings settings)
	{
		bool toTrash = targetFolder.SpecialType == SpecialFolderType.Trash || (targetFolder.Account as BindingAccountBase)?.GetSpecialFolder(SpecialFolderType.Trash) == targetFolder;
		if (!toTrash || !settings.MarkMessagesReadMovedToTrash)
			return;
		foreach (MailItem mail in mails.Where(m => m.IsUnread))
		{
			mail.IsUnread = false;
			mail.Save();
		}
	}

	/// <summary>
	/// Sends the read receipt the mail asks for (to its Disposition-Notification-To address) from
	/// the mail's account, or from the given account when the mail has none: the receipt is put in
	/// the outbox and, when sendImmediately, sent. Throws ArgumentException when the mail asks for
	/// no receipt or no account can send it.
	/// </summary>
	public static void SendReadReceipt(MailItem mail, MailAccount? account, string text, bool sendImmediately)
	{
		if (!MailAddressCollection.TryParse(mail.Headers["Disposition-Notification-To"], out MailAddressCollection recipients) || recipients.Count == 0)
			throw new ArgumentException("The message does not ask for a read receipt.");
		MailAccount sender = mail.GetMailAccount() ?? account ?? throw new ArgumentException("No account can send the read receipt.");
		Folder outbox = sender.GetSpecialFolder(SpecialFolderType.Outbox) ?? throw new ArgumentException("The account has no outbox.");

		var message = new MimeKit.MimeMessage();
		message.From.Add(MimeKit.MailboxAddress.Parse(sender.MailConfiguration.EmailAddress.ToString()));
		foreach (MailAddress recipient in recipients)
			message.To.Add(MimeKit.MailboxAddress.Parse(recipient.ToString()));
		message.Subject = "Read: " + mail.Subject;
		var report = new MimeKit.Multipart("report");
		report.ContentType.Parameters.Add("report-type", "disposition-notification");
		report.Add(new MimeKit.TextPart("plain") { Text = text });
		string originalId = mail.Headers["Message-ID"] ?? string.Empty;
		var notification = new StringBuilder();
		notification.Append("Final-Recipient: rfc822;").Append(sender.MailConfiguration.EmailAddress.Address).Append("\r\n");
		if (originalId.Length > 0)
			notification.Append("Original-Message-ID: ").Append(originalId).Append("\r\n");
		notification.Append("Disposition: manual-action/MDN-sent-manually; displayed\r\n");
		var dispositionPart = new MimeKit.MimePart("message", "disposition-notification")
		{
			Content = new MimeKit.MimeContent(new MemoryStream(Encoding.ASCII.GetBytes(notification.ToString()))),
		};
		report.Add(dispositionPart);
		message.Body = report;

		using var stream = new MemoryStream();
		message.WriteTo(stream);
		outbox.MailItems.Add(new MailItem(new MailParser(stream.ToArray())));

		mail.Flags |= MailFlags.DispositionNotificationSent;
		mail.Save();
		if (sendImmediately)
			sender.Send();
	}

	private static MailItem RewriteMessage(MailItem mail, IMimePart structure, string? subject, CancellationToken cancellationToken)
	{
		Folder folder = mail.Folder ?? throw new InvalidOperationException("The mail is not stored in a folder.");
		using var stream = new MemoryStream();
		var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n" };
		bool subjectWritten = false;
		foreach (var header in mail.Headers)
		{
			if (header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
				continue;
			if (subject != null && header.Key.Equals("Subject", StringComparison.OrdinalIgnoreCase))
			{
				if (!subjectWritten)
					writer.WriteLine("Subject: " + MimeKit.Utils.Rfc2047.EncodeText(Encoding.UTF8, subject));
				subjectWritten = true;
				continue;
			}
			writer.WriteLine(header.Key + ": " + header.Value);
		}
		if (subject != null && !subjectWritten)
			writer.WriteLine("Subject: " + MimeKit.Utils.Rfc2047.EncodeText(Encoding.UTF8, subject));
		writer.Flush();
		var options = MimeKit.FormatOptions.Default.Clone();
		options.NewLineFormat = MimeKit.NewLineFormat.Dos;
		MimeConverter.ToEntity(structure).WriteTo(options, stream, cancellationToken);
		cancellationToken.ThrowIfCancellationRequested();

		var replacement = new MailItem(new MailParser(stream.ToArray()), mail.AccountId ?? string.Empty, mail.ReceivedDate, mail.NotifyWhenReplied, mail.NotifyWhenNotReplied, mail.CategoryNames, mail.Classification)
		{
			Preview = mail.Preview,
			Notes = mail.Notes,
		};
		replacement.Flags = (mail.Flags & ~MailFlags.Attachments) | (replacement.Flags & MailFlags.Attachments);
		folder.MailItems.Add(replacement, cancellationToken);
		folder.MailItems.Remove(mail);
		return replacement;
	}

	/// <summary>
	/// A MIME structure with some of its parts left out.
	/// </summary>
	private sealed class FilteredMimePart : IMimePart
	{
		private readonly IMimePart part;
		private readonly ISet<IMimePart> removed;

		public FilteredMimePart(IMimePart part, ISet<IMimePart> removed)
		{
			this.part = part;
			this.removed = removed;
		}

		public ContentType ContentType => part.ContentType;

		public ContentDisposition? ContentDisposition => part.ContentDisposition;

		public string? ContentDescription => part.ContentDescription;

		public string? ContentId => part.ContentId;

		public Stream ContentStream => part.ContentStream;

		public IReadOnlyList<IMimePart> Subparts => part.Subparts.Where(p => !removed.Contains(p)).Select(p => (IMimePart)new FilteredMimePart(p, removed)).ToList();

		public Stream HeaderStream => part.HeaderStream;
	}

	/// <summary>
	/// The script that shows in the page of the message what its decoding found: signed,
	/// encrypted, a password needed, or a problem with the signature or the encryption. With
	/// addControl the bars link to the details (info: links of the page).
	/// </summary>
	public static string GetCryptoJS(ICryptographicDecoder decoder, string messageId, bool addControl)
	{
		ICryptographicInfo info = decoder.Info;
		string id = HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(messageId, false);
		var script = new StringBuilder();
		void Show(string bar, string? text = null)
		{
			script.Append("showAdditionalInfo('").Append(id).Append("', '").Append(bar).Append('\'');
			if (text != null)
				script.Append(", '").Append(HtmlOperations.JsUtils.JavaScriptStringEncodeNoXmlEmbed(text, false)).Append('\'');
			script.Append("); ");
		}
		void Hide(string bar) => script.Append("hideAdditionalInfo('").Append(id).Append("', '").Append(bar).Append("'); ");

		if (info.Signature != null)
			Show("info_signed", Resources.UI.Controls_base.Signed);
		else
			Hide("info_signed");
		if (info.IsEncrypted && info.Encryption is { } encryption)
		{
			if (encryption.EncryptionDecoded)
			{
				Show("info_encrypted", Resources.UI.Controls_base.Encrypted2);
				Hide("info_encryption_password");
				Hide("info_encryption_warning");
			}
			else if (encryption.EncryptionCertificatePasswordNeeded)
			{
				Hide("info_encrypted");
				if (addControl)
					Show("info_encryption_password");
			}
			else
			{
				Hide("info_encrypted");
				if (addControl)
					Show("info_encryption_warning");
			}
		}
		else
		{
			Hide("info_encrypted");
			Hide("info_encryption_password");
			Hide("info_encryption_warning");
		}
		return script.ToString();
	}
}
