using MailClient.Accounts.Mail;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Storage.Mail;
using MailClient.Storage.Mail.Data;
using MailClient.Storage.Query;
using MailClient.UI.Controls.ControlMessageDetail;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.Mail;

/// <summary>
/// A stored mail: the message (kept in its RFC 5322 form, read into envelope, headers and MIME structure when used),
/// its state flags and the dates of what was done with it.
/// </summary>
public class MailItem : StoredItem, IMailRepositoryItem, IStoredMail, ITodoItem
{
	/// <summary>The flag of a mail marked for deletion.</summary>
	public const MailFlags IsMarkedForDeletion = MailFlags.Deleted;

	/// <summary>The flags that tell what the user did with the mail.</summary>
	public const MailFlags ActionFlagsMask = MailFlags.Seen | MailFlags.ReplySent | MailFlags.ForwardSent | MailFlags.Flagged;

	MailFlags flags;
	string? notes;
	DateTime showAfterDate, replyDate, forwardDate, sendAfter, imipDate, imipEndDate;
	DateTime? notifyWhenReplied, notifyWhenNotReplied;
	bool hasTrackingPixel, isRecent, everSnoozed;
	MailClassification? classification;
	SynchronizationState syncState;
	[JsonProperty("Message")]
	byte[]? message;
	[JsonProperty("ConversationId")]
	string? conversationId;
	IMail? parsed;

	MailItem()
	{
	}

	public MailItem(IMail mail, MailClassification? classification = default)
	{
		Mail = parsed = mail;
		ReceivedDate = DateTime.UtcNow;
		this.classification = classification;
		if (mail is MailItem source)
		{
			message = source.message;
			flags = source.flags;
			notes = source.notes;
			ReceivedDate = source.ReceivedDate;
			Preview = source.Preview;
			Size = source.Size;
			CategoryNames.UnionWith(source.CategoryNames);
		}
		else
		{
			using var stream = new MemoryStream();
			using (var view = new MailView(mail).Stream)
				view.CopyTo(stream);
			message = stream.ToArray();
			Size = message.LongLength;
			if (mail.Attachments.Any())
				flags |= MailFlags.Attachments;
		}
		Subject = mail.Envelope.Subject ?? string.Empty;
		Guid = Guid.NewGuid();
	}

	public MailItem(IMail mail, string accountId, DateTime receivedDate, DateTime? notifyWhenReplied, DateTime? notifyWhenNotReplied, IEnumerable<string>? categoryNames, MailClassification? classification)
		: this(mail, classification)
	{
		ReceivedDate = receivedDate;
		this.notifyWhenReplied = notifyWhenReplied;
		this.notifyWhenNotReplied = notifyWhenNotReplied;
		if (categoryNames != null)
			CategoryNames.UnionWith(categoryNames);
	}

	public MailItem(IMail mail, MailAccount? account, DateTime receivedDate, int operationsPerformed, TimeSpan editTime, DateTime sendAfter,
		DateTime? notifyWhenReplied, DateTime? notifyWhenNotReplied, IEnumerable<string>? categoryNames, MailClassification? classification = default)
		: this(mail, QueryCondition.GetFieldValue(account, "Id")?.ToString() ?? string.Empty, receivedDate, notifyWhenReplied, notifyWhenNotReplied, categoryNames, classification)
	{
		OperationsPerformed = operationsPerformed;
		EditTime = editTime;
		this.sendAfter = sendAfter;
		flags |= MailFlags.LocallyComposed;
	}

	/// <summary>The mail this item was made from, while it is in memory.</summary>
	public IMail? Mail { get; }

	/// <summary>The stored message, read when first used (the mail it was made from while that is in memory); an empty one when none is stored.</summary>
	IMail Parsed => parsed ??= new MailParser(message ?? System.Text.Encoding.ASCII.GetBytes("\r\n"));

	/// <summary>The message's id in the store.</summary>
	[JsonProperty]
	public Guid Guid { get; private set; }

	public IMailEnvelope Envelope => Parsed.Envelope;

	public MailHeaderDictionary Headers => Parsed.Headers;

	public IMimePart MimeStructure => Parsed.MimeStructure;

	public IMimePart Structure => MimeStructure;

	public IEnumerable<Attachment> Attachments => new MailView(this).Attachments;

	public Task<IReadOnlyList<Attachment>> LoadAttachmentsAsync(MailView view)
		=> System.Threading.Tasks.Task.FromResult<IReadOnlyList<Attachment>>(view.Attachments.ToList());

	[JsonProperty]
	public string Subject { get; private set; } = string.Empty;

	[JsonProperty]
	public string? Preview { get; set; }

	[JsonProperty]
	public long Size { get; set; }

	[JsonProperty]
	public DateTime ReceivedDate { get; set; }

	/// <summary>When the mail was sent (its Date header); the received date when it has none.</summary>
	public DateTime DateSent => Envelope.OriginationDate is { } sent && sent != default ? sent : ReceivedDate;

	[JsonProperty]
	public int OperationsPerformed { get; private set; }

	[JsonProperty]
	public TimeSpan EditTime { get; private set; }

	[JsonProperty]
	public MailFlags Flags { get => flags; set => Set(ref flags, value); }

	/// <summary>The tab the mail is classified into; Unset while it has not been classified.</summary>
	[JsonProperty]
	public MailClassification Classification
	{
		get => classification ?? MailClassification.Unset;
		set { if (Set(ref classification, value)) Folder?.OnMailClassificationChanged(); }
	}

	[JsonProperty]
	public SynchronizationState SyncState { get => syncState; set => Set(ref syncState, value); }

	[JsonProperty]
	public string? Notes { get => notes; set => Set(ref notes, value); }

	[JsonProperty]
	public DateTime ShowAfterDate { get => showAfterDate; set => Set(ref showAfterDate, value); }

	[JsonProperty]
	public DateTime ReplyDate { get => replyDate; set => Set(ref replyDate, value); }

	[JsonProperty]
	public DateTime ForwardDate { get => forwardDate; set => Set(ref forwardDate, value); }

	[JsonProperty]
	public DateTime SendAfter { get => sendAfter; private set => Set(ref sendAfter, value); }

	[JsonProperty]
	public DateTime ImipDate { get => imipDate; set => Set(ref imipDate, value); }

	[JsonProperty]
	public DateTime ImipEndDate { get => imipEndDate; set => Set(ref imipEndDate, value); }

	[JsonProperty]
	public DateTime? NotifyWhenReplied { get => notifyWhenReplied; set => Set(ref notifyWhenReplied, value); }

	[JsonProperty]
	public DateTime? NotifyWhenNotReplied { get => notifyWhenNotReplied; set => Set(ref notifyWhenNotReplied, value); }

	[JsonProperty]
	public bool HasTrackingPixel { get => hasTrackingPixel; set => Set(ref hasTrackingPixel, value); }

	[JsonProperty]
	public bool IsRecent { get => isRecent; set => Set(ref isRecent, value); }

	[JsonProperty]
	public bool EverSnoozed { get => everSnoozed; private set => Set(ref everSnoozed, value); }

	public ulong Id => Oid;

	/// <summary>The mail's id on its server (or its message id), or empty.</summary>
	[JsonProperty]
	public string UniqueId { get; set; } = string.Empty;

	[JsonProperty]
	public MailDownloadState DownloadState { get; set; } = MailDownloadState.Full;

	public long FolderId => Folder?.Id ?? 0;

	/// <summary>The folder that holds the mail (the physical folder under a virtual one).</summary>
	public Folder? CachedFolderByContainFolderId => Folder;

	public string DisplayFolderName => Folder?.DisplayName ?? string.Empty;

	public IMailRepositoryItem DataObject => this;

	public MessageId MessageId => Envelope.MessageId;

	/// <summary>
	/// The id of the conversation: the one given to the mail, else the first message id that the mail
	/// refers to, or its own.
	/// </summary>
	public string? ConversationId
	{
		get
		{
			if (conversationId != null)
				return conversationId;
			foreach (var name in new[] { "References", "In-Reply-To", "Message-ID" })
				if (Headers.TryGetValue(name, out var value) && !string.IsNullOrWhiteSpace(value))
					return value.Split(new[] { ' ', '\t', ',' }, StringSplitOptions.RemoveEmptyEntries)[0];
			return MessageId?.ToString() ?? (Oid != 0 ? "oid:" + Oid : null);
		}
		set => conversationId = value;
	}

	bool Has(MailFlags flag) => (Flags & flag) != 0;

	void SetFlag(MailFlags flag, bool on) => Flags = on ? Flags | flag : Flags & ~flag;

	public MailFlags ActionFlags => Flags & ActionFlagsMask;

	public bool Flagged { get => Has(MailFlags.Flagged); set => SetFlag(MailFlags.Flagged, value); }

	// A flagged mail in the to-do list: no due date; completing it clears the flag.
	string ITodoItem.Summary => Subject;

	DateTime ITodoItem.Due => DateTime.MinValue;

	DateTime ITodoItem.Date2 => DateTime.MinValue;

	bool ITodoItem.DateOnly => false;

	bool ITodoItem.IsCompleted
	{
		get => !Flagged;
		set => Flagged = !value;
	}

	System.Drawing.Color ITodoItem.PrimaryCategoryColor => Folder?.GetColor() ?? System.Drawing.Color.Empty;

	public bool IsUnread
	{
		get => Has(MailFlags.Unread) || !Has(MailFlags.Seen);
		set => Flags = value ? (Flags | MailFlags.Unread) & ~MailFlags.Seen : (Flags | MailFlags.Seen) & ~MailFlags.Unread;
	}

	public bool IsDraft { get => Has(MailFlags.Draft); set => SetFlag(MailFlags.Draft, value); }

	public bool IsEncrypted => Has(MailFlags.Encrypted | MailFlags.PgpEncrypted);

	public bool IsSigned => Has(MailFlags.PgpSigned);

	public bool HasAttachments => Has(MailFlags.Attachments);

	public bool HasNotes => !string.IsNullOrEmpty(Notes);

	public bool IsSnoozed => ShowAfterDate > DateTime.UtcNow;

	/// <summary>Whether the mail cannot be changed (its folder is read-only).</summary>
	public bool IsReadOnly => Folder?.IsReadOnly ?? false;

	/// <summary>A mail waiting in the outbox can still have its sending time changed.</summary>
	public bool CanChangeSendAfter => Folder != null && Folder.SpecialType is SpecialFolderType.Outbox or SpecialFolderType.OutBox && !Has(MailFlags.IsSent);

	public override ItemFlags QueryFlags =>
		(IsUnread ? 0 : ItemFlags.Read) | (Flagged ? ItemFlags.Flagged : 0) | (Has(MailFlags.Deleted) ? ItemFlags.Deleted : 0)
		| (HasAttachments ? ItemFlags.HasAttachment : 0) | (IsEncrypted ? ItemFlags.Encrypted : 0) | (IsSigned ? ItemFlags.Signed : 0)
		| (HasNotes ? ItemFlags.Note : 0) | (HasTrackingPixel ? ItemFlags.TrackingPixel : 0) | (Has(MailFlags.Invitation | MailFlags.Imip) ? ItemFlags.Invitation : 0)
		| (NotifyWhenReplied != null || NotifyWhenNotReplied != null || Has(MailFlags.WatchForReply) ? ItemFlags.IsWaitingReply : 0)
		| (Has(MailFlags.WatchPopup) ? ItemFlags.WatchPopup : 0);

	/// <summary>The mail account of the mail's folder, if it is one.</summary>
	public MailAccount? GetMailAccount() => Folder?.Account as MailAccount;

	/// <summary>An id of the mail that stays the same between runs.</summary>
	public string GetPersistentId() => $"{AccountId}#{Folder?.Oid}#{Oid}";

	/// <summary>Hides the mail until the given time.</summary>
	public void Snooze(DateTime until)
	{
		BeginUpdate();
		ShowAfterDate = until;
		EverSnoozed = true;
		EndUpdate();
	}

	/// <summary>Hides the mail until the given time; without a time the mail shows again now.</summary>
	public void Snooze(DateTime? until)
	{
		if (until is { } time)
			Snooze(time);
		else
			ShowAfterDate = DateTime.MinValue;
	}

	/// <summary>Stops watching the mail for replies.</summary>
	public void ClearNotifications()
	{
		BeginUpdate();
		NotifyWhenReplied = null;
		NotifyWhenNotReplied = null;
		Flags &= ~(MailFlags.WatchForReply | MailFlags.WatchPopup);
		EndUpdate();
	}

	public void UpdateSendAfter(DateTime sendAfter) => SendAfter = sendAfter;
}
