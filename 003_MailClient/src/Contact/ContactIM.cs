using MailClient.Accounts;
using MailClient.Common.UI;

namespace MailClient.Contact;

/// <summary>A chat identity of a contact, or a chat (group, channel, thread) itself, on one messaging service.</summary>
public sealed class ContactIM
{
	public ContactIM(string displayName, IMType imType, string uin, string uri, string specificUin, string purpose, string description, string group,
		DateTime? lastMessage, string? lastRead, int unreadCount, IMContactType contactType, ChatNotificationsType subscription,
		string? creator = null, ulong? contactOid = null, ChatVisibility visibility = ChatVisibility.Default, ContactChatFlags flags = ContactChatFlags.None)
	{
		DisplayName = displayName ?? string.Empty;
		IMType = imType;
		Uin = uin ?? string.Empty;
		Uri = uri ?? string.Empty;
		SpecificUin = specificUin ?? string.Empty;
		Purpose = purpose ?? string.Empty;
		Description = description ?? string.Empty;
		Group = group ?? string.Empty;
		LastMessage = lastMessage;
		LastRead = lastRead;
		UnreadCount = unreadCount;
		ContactType = contactType;
		Subscription = subscription;
		Creator = creator;
		ContactOid = contactOid ?? 0;
		Visibility = visibility;
		Flags = flags;
	}

	public string DisplayName { get; }

	/// <summary>The messaging service.</summary>
	public IMType IMType { get; }

	/// <summary>The identity on the service.</summary>
	public string Uin { get; }

	public string Uri { get; }

	/// <summary>The identity of this contact for the account (e.g. the user's own resource), which may differ from <see cref="Uin"/>.</summary>
	public string SpecificUin { get; }

	/// <summary>The topic of a channel.</summary>
	public string Purpose { get; }

	public string Description { get; }

	/// <summary>The roster group; for a channel, its announcement.</summary>
	public string Group { get; }

	public DateTime? LastMessage { get; }

	/// <summary>The id of the last message read.</summary>
	public string? LastRead { get; }

	public int UnreadCount { get; }

	public IMContactType ContactType { get; set; }

	/// <summary>Which messages of the chat the user is notified of.</summary>
	public ChatNotificationsType Subscription { get; }

	/// <summary>The id of the user who created the channel.</summary>
	public string? Creator { get; }

	/// <summary>The stored contact this identity belongs to; 0 for none.</summary>
	public ulong ContactOid { get; }

	public ChatVisibility Visibility { get; }

	public ContactChatFlags Flags { get; }

	private ContactIM With(string? displayName = null, string? purpose = null, string? description = null, string? group = null, ChatVisibility? visibility = null)
		=> new(displayName ?? DisplayName, IMType, Uin, Uri, SpecificUin, purpose ?? Purpose, description ?? Description, group ?? Group,
			LastMessage, LastRead, UnreadCount, ContactType, Subscription, Creator, ContactOid, visibility ?? Visibility, Flags);

	public ContactIM WithDisplayName(string displayName) => With(displayName: displayName ?? string.Empty);

	public ContactIM WithPurpose(string purpose) => With(purpose: purpose ?? string.Empty);

	public ContactIM WithDescription(string description) => With(description: description ?? string.Empty);

	public ContactIM WithGroup(string group) => With(group: group ?? string.Empty);

	public ContactIM WithVisibility(ChatVisibility visibility) => With(visibility: visibility);

	public override string ToString() => string.IsNullOrEmpty(DisplayName) ? Uin : DisplayName;
}
