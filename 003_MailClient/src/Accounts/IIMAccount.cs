using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;
using MailClient.Storage.Application.IM;
using MailClient.UI;
using MailClient.UI.Forms;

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
}
