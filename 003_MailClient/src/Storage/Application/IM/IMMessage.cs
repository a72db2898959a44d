using MailClient.Accounts;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application.Contact;
using MailClient.UI.Controls.Chat;
using Newtonsoft.Json;

namespace MailClient.Storage.Application.IM;

/// <summary>
/// A stored chat message of an account's history.
/// </summary>
public class IMMessage : StoredItem, IIMMessage
{
	string message = string.Empty;

	IMMessage()
	{
	}

	/// <summary>A stored copy of the given message.</summary>
	public IMMessage(IIMMessage message)
	{
		ItemSerializer.CopyProperties(message, this);
		if (string.IsNullOrEmpty(UniqueId))
			UniqueId = Guid.NewGuid().ToString();
		if (Time == DateTime.MinValue)
			Time = DateTime.UtcNow;
	}

	public new IIMAccount? Account => Folder?.Account as IIMAccount ?? (Folder?.Owner as IIMAccount);

	public IMMessage DataObject => this;

	[JsonProperty]
	public string UniqueId { get; set; } = string.Empty;

	/// <summary>The oid of the contact (or channel) the message belongs to.</summary>
	[JsonProperty]
	public ulong ContactId { get; set; }

	[JsonProperty]
	public IMType? IMType { get; set; }

	/// <summary>The chat id of the message's author.</summary>
	[JsonProperty]
	public string UserUIN { get; set; } = string.Empty;

	[JsonProperty]
	public DateTime Time { get; set; }

	[JsonProperty]
	public string Subject { get; set; } = string.Empty;

	/// <summary>The message's HTML text.</summary>
	[JsonProperty]
	public string Message { get => message; set => Set(ref message, value ?? string.Empty); }

	/// <summary>The id of the message that starts the thread this one replies in, or empty.</summary>
	[JsonProperty]
	public string Thread { get; set; } = string.Empty;

	/// <summary>The replies of the thread that the message starts, as the chat service last told them, or null.</summary>
	[JsonProperty]
	public ThreadInfo? ThreadInfo { get; set; }

	[JsonProperty]
	public IMFlags Flags { get; set; }

	[JsonProperty]
	public MessageType? MessageType { get; set; }

	MessageType IIMMessage.MessageType => MessageType ?? MailClient.Accounts.MessageType.Normal;

	[JsonProperty]
	public List<IAttachment> Attachments { get; set; } = new List<IAttachment>();

	[JsonProperty]
	public List<ItemReaction> Reactions { get; set; } = new List<ItemReaction>();

	public bool HasAttachments => Attachments.Count > 0;

	IReadOnlyList<IAttachment> IIMMessage.Attachments => Attachments;

	IReadOnlyList<ItemReaction> IIMMessage.Reactions => Reactions;

	/// <summary>The contact that wrote the message, when known.</summary>
	public ContactItem? Sender { get; set; }

	/// <summary>The contact or channel that the message was written in, when known.</summary>
	public ContactItem? Channel { get; set; }

	IContact? IIMMessage.Sender => Sender;

	IContact? IIMMessage.Channel => Channel;

	public DateTime Date => Time;
}
