using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.UI;
using MailClient.UI.Forms;
using MailClient.UI.Controls;
using MailClient.UI.Controls.Chat;

namespace MailClient.Accounts;

/// <summary>A chat account: its contacts and channels, their presence and the messages exchanged.</summary>
public interface IIMAccount : IAccountWithFolder
{
	/// <summary>The chat settings of the account (the user's status and status text).</summary>
	IAccountConfigurationWithIM IMConfiguration { get; }

	/// <summary>The user's own id on the service.</summary>
	string UserUin { get; }

	IMAccountCapabilities Capabilities { get; }

	ChatSpecialFolderType SupportedSpecialFolderTypes { get; }

	/// <summary>The presence states the user can choose.</summary>
	OnlineStatus[] SupportedStates { get; }

	/// <summary>The user's presence.</summary>
	ExtendedOnlineStatus Status { get; set; }

	/// <summary>Characters not allowed in channel names, with what replaces them.</summary>
	IEnumerable<KeyValuePair<string, string>> ForbiddenChannelNameCharacters { get; }

	event EventHandler<ItemWithAccountEventArgs<IIMMessage>>? MessageReceived;

	event EventHandler<IMContactAndStatusEventArgs>? StatusChanged;

	event EventHandler<IMChatStateChangedEventArgs>? ChatStateChanged;

	event EventHandler<IMChannelMembersChangedEventArgs>? ChannelMembersChanged;

	event EventHandler<ContactIM>? LastReadChanged;

	bool IsConnected();

	void AddContact(ContactIM contact);

	void RemoveAuthorization(ContactIM contact);

	ExtendedOnlineStatus GetUinOnlineStatus(ContactIM contact);

	Task<ContactItem?> GetProfile(string? uin, CancellationToken cancellationToken);

	string DecryptMessage(IIMMessage message);

	/// <summary>Sends the message; <paramref name="completed"/> is told how the sending ended.</summary>
	void SendMessage(IIMMessage message, Action<MailClient.Commands.CompletionEventArgs>? completed);

	void ClearPassphrase();

	void SendChatStateChangeNotification(ContactIM contact, ChatStateType state, string? thread);

	/// <summary>Downloads an attachment of a message, telling of the progress (total size, bytes read).</summary>
	IAttachment EnsureDownloaded(IIMMessage message, IAttachment attachment, CancellationToken cancellationToken, Action<long, int> progress);

	Task<string?> TransformUriToLocal(Uri uri);

	void DeleteHistory(IMType? type, string? uin);

	Task Snooze(bool snooze, DateTime from, DateTime until, CancellationToken cancellationToken);

	ChatChannelActionType GetSupportedChannelActions(ChannelInfo channel, ContactItem? member = null);

	Task<string> CreateChannel(string name, bool isPrivate, string? parentId);

	Task UpdateChannel(ContactItem channel, ContactIM channelDetails);

	Task DeleteChannel(string channelUin);

	Task ArchiveChannel(string channelUin);

	Task UnarchiveChannel(string channelUin);

	Task JoinChannel(string channelUin);

	Task LeaveChannel(string channelUin);

	Task InviteChannelMembers(IEnumerable<ContactIM> members, string channelUin);

	Task KickChannelMember(ContactIM member, string channelUin);

	Task<ChatPage<IContact>> GetChannelMembers(ContactIM channel, string? filter, object? nextPage);

	Task<int> GetChannelMembersCount(ContactItem channel);

	/// <summary>The actions the account allows on the message (None for no message).</summary>
	ChatMessageActionType GetSupportedMessageActions(IIMMessage? message);

	/// <summary>Whether messages of the channel can be replied to in a thread.</summary>
	bool CanReplyToMessage(ContactIM? channel);
	/// <summary>Whether the account is online, with why not when it is not.</summary>
	bool GetOnlineState(out OfflineReason reason);

	/// <summary>Whether the service has channels (rooms) besides direct chats.</summary>
	bool SupportsChannels();


	/// <summary>The text formatting the service keeps in messages.</summary>
	ChatAllowedTextFormatting AllowedTextFormatting { get; }

	/// <summary>The emoji the service's workspace adds: name to image address.</summary>
	IReadOnlyDictionary<string, string> CustomEmoji { get; }

	/// <summary>The newest emoji version the service shows; null when it has no limit.</summary>
	int? MaxEmojiVersion { get; }

	/// <summary>The reactions the service allows; empty when any emoji may be used.</summary>
	IReadOnlyList<string> AllowedReactions { get; }

	/// <summary>Messages of the server's archive were loaded into the chat folder.</summary>
	event EventHandler<IMChatArchiveLoadedEventArgs>? ArchiveMessagesLoaded;

	/// <summary>Marks the message (by its service id) as the last one read in the chat (or its thread).</summary>
	void SetLastRead(ContactIM contact, string uniqueId, string? thread);

	/// <summary>Loads the replies of a thread of a channel from the service (also into the chat folder), from the cursor on.</summary>
	Task<ChatPage> GetThreadReplies(string channelUin, string thread, string? cursor, CancellationToken cancellationToken);

	/// <summary>The channel (or direct chat) of the id, loaded from the service when not known yet.</summary>
	Task<IContact?> GetChannel(string uin, CancellationToken cancellationToken);

	/// <summary>Sends files (content and name) to the chat, in the thread, with the text.</summary>
	Task SendFiles(ContactIM contact, string? thread, List<(Stream, string)> files, string? text);

	Task DeleteMessage(string uniqueId, string channelUin);

	/// <summary>Flags the message as saved (bookmarked) for the user.</summary>
	Task SaveMessage(string uniqueId, string channelUin);

	Task UnsaveMessage(string uniqueId, string channelUin);

	Task AddReaction(ContactIM channel, MessageReaction reaction);

	Task DeleteReaction(ContactIM channel, MessageReaction reaction);

	/// <summary>Whether the thread of the channel has replies the user has not read.</summary>
	bool IsThreadUnread(string channelUin, string thread);
}
