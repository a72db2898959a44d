using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Contact;
using MailClient.IM;
using MailClient.UI.Controls.Chat;

namespace MailClient.Common.UI;

/// <summary>
/// A chat message being put together before it is sent or stored (a reply, a quick reply from a
/// notification, a draft, a sample of the theme editor). The stored copy is made from it by
/// <c>IMMessage(IIMMessage)</c>, which takes over the properties of the same names.
/// </summary>
public class IMMessageComposer : IIMMessage
{
	public IMMessageComposer(ulong? contactId, IContact? sender, IContact? channel, IMType? imType, string userUin,
		IMFlags flags, DateTime time, string thread, string subject, string message,
		MessageType messageType = MessageType.Standard, string? uniqueId = null, ThreadInfo? threadInfo = null,
		IReadOnlyList<ItemReaction>? reactions = null, IEnumerable<IAttachment>? attachments = null)
	{
		ContactId = contactId ?? 0;
		Sender = sender;
		Channel = channel;
		IMType = imType;
		UserUIN = userUin ?? string.Empty;
		Flags = flags;
		Time = time;
		Thread = thread ?? string.Empty;
		Subject = subject ?? string.Empty;
		Message = message ?? string.Empty;
		MessageType = messageType;
		UniqueId = uniqueId ?? string.Empty;
		ThreadInfo = threadInfo;
		Reactions = reactions ?? Array.Empty<ItemReaction>();
		Attachments = attachments != null ? new List<IAttachment>(attachments) : new List<IAttachment>();
	}

	/// <summary>The stored contact (chat) the message belongs to.</summary>
	public ulong ContactId { get; set; }

	public IMType? IMType { get; set; }

	/// <summary>The service's id of the message; empty for a new message (an edited one keeps its id).</summary>
	public string UniqueId { get; set; }

	public string Message { get; set; }

	public string Subject { get; set; }

	public DateTime Time { get; set; }

	public IMFlags Flags { get; set; }

	public MessageType MessageType { get; set; }

	public string UserUIN { get; set; }

	public IContact? Sender { get; set; }

	public IContact? Channel { get; set; }

	public string Thread { get; set; }

	public ThreadInfo? ThreadInfo { get; set; }

	public IReadOnlyList<ItemReaction> Reactions { get; set; }

	public bool HasAttachments => Attachments.Count > 0;

	public List<IAttachment> Attachments { get; set; }

	IReadOnlyList<IAttachment> IIMMessage.Attachments => Attachments;
}
