using MailClient.UI;
using MailClient.UI.Forms;
using MailClient.Mail;
using MailClient.Storage.Application.Mail;
using MailClient.Storage.Query;
using MailClient.UI.Controls.ControlMessageDetail;
using MailClient.UI.Controls.Mail;

namespace MailClient.Storage.Application.Conversation;

/// <summary>
/// The mails of one folder that share a conversation id, shown as one row. Its values are taken from its mails.
/// </summary>
public class ConversationItem : Item<ConversationItem, IConversationRepositoryItem>
{
	/// <summary>How the conversation is shown (its expanded sub-items), kept by the list that shows it.</summary>
	public CategorizableItemListViewInfo<ConversationItem, MailItem, IControlWithSubItemView>? ViewInfo;

	ConversationItem()
	{
		Messages = Array.Empty<MailItem>();
	}

	public ConversationItem(string conversationId, IReadOnlyList<MailItem> messages)
	{
		Messages = messages.OrderBy(m => m.ReceivedDate).ToList();
		var last = Messages.LastOrDefault();
		Folder = last?.Folder;
		// A conversation of the spam or trash folder is kept to that folder.
		ConversationId = new ConversationId(conversationId, Folder != null && Folder.IsSpamOrTrashFolder() ? ConversationKind.Folder : ConversationKind.Default);
		CategoryNames.UnionWith(Messages.SelectMany(m => m.CategoryNames));
	}

	/// <summary>Groups mails into conversations.</summary>
	public static IEnumerable<ConversationItem> Group(IEnumerable<MailItem> mails) =>
		mails.GroupBy(m => (m.Folder, m.ConversationId ?? "oid:" + m.Oid)).Select(g => new ConversationItem(g.Key.Item2, g.ToList()));

	public ConversationId ConversationId { get; } = new ConversationId(string.Empty, ConversationKind.Default);

	/// <summary>The conversation's mails, oldest first.</summary>
	public IReadOnlyList<MailItem> Messages { get; }

	/// <summary>The conversation's id as a number (the same for every view of the conversation).</summary>
	public ulong Id => IdOf(ConversationId.Id ?? string.Empty);

	/// <summary>A 64-bit FNV-1a hash of a conversation id.</summary>
	public static ulong IdOf(string conversationId)
	{
		ulong hash = 14695981039346656037UL;
		foreach (char c in conversationId)
			hash = (hash ^ c) * 1099511628211UL;
		return hash;
	}

	public MailItem? DataObject => Messages.LastOrDefault();

	public int MessageCount => Messages.Count;

	public string Categories => string.Join(", ", CategoryNames);

	public string Subject => Messages.FirstOrDefault()?.Subject ?? string.Empty;

	public DateTime Date => ReceivedDate;

	public DateTime ReceivedDate => Messages.Count > 0 ? Messages.Max(m => m.ReceivedDate) : DateTime.MinValue;

	public DateTime ShowAfterDate => Messages.Count > 0 ? Messages.Max(m => m.ShowAfterDate) : DateTime.MinValue;

	public bool IsUnread => Messages.Any(m => m.IsUnread);

	public bool IsFlagged => Messages.Any(m => m.Flagged);

	public bool Flagged => IsFlagged;

	public bool EverSnoozed => Messages.Any(m => m.EverSnoozed);

	public bool HasAttachments => Messages.Any(m => m.HasAttachments);

	public bool HasEncryptedMessages => Messages.Any(m => m.IsEncrypted);

	public bool HasSignedMessages => Messages.Any(m => m.IsSigned);

	public bool HasNotes => Messages.Any(m => m.HasNotes);

	public bool ShowTrackingPixelIndicator => Messages.Any(m => m.HasTrackingPixel);

	public SynchronizationState SyncState => Messages.Count > 0 ? Messages.Max(m => m.SyncState) : default;

	public MailClient.Storage.Mail.MailFlags ActionFlags => Messages.Aggregate(default(MailClient.Storage.Mail.MailFlags), (f, m) => f | m.ActionFlags);

	/// <summary>The latest reply date of the conversation's mails, if one was replied to.</summary>
	public DateTime? LastReplyNotificationMessage => Messages.Any(m => m.ReplyDate != DateTime.MinValue) ? Messages.Max(m => m.ReplyDate) : null;

	/// <summary>The name of the account of the conversation's folder.</summary>
	public string GetAccountName() => QueryCondition.GetFieldValue(Account, "Name")?.ToString() ?? string.Empty;

	public IList<ConversationPerson> Senders => People(m => new[] { m.Envelope.From }).ToList();

	public IList<ConversationPerson> Recipients => People(m => m.Envelope.To).Concat(People(m => m.Envelope.CC)).Distinct().ToList();

	IEnumerable<ConversationPerson> People(Func<MailItem, IEnumerable<MailAddress>> addresses) => Messages
		.SelectMany(addresses)
		.Where(a => a != null && a != MailAddress.Invalid)
		.Select(a => new ConversationPerson(a))
		.Distinct();

	public override ItemFlags QueryFlags => Messages.Aggregate(ItemFlags.None, (f, m) => f | m.QueryFlags);
}
