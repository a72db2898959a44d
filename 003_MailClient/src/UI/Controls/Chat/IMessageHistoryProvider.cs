using MailClient.Contact;
using MailClient.Common.UI;
using MailClient.IM;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// Loads the history of a chat page by page: older messages when the user scrolls up, later ones
/// when the view does not start at the newest message.
/// </summary>
public interface IMessageHistoryProvider : IDisposable
{
	bool HasOlderMessages { get; }

	/// <summary>
	/// The date of the oldest message loaded so far.
	/// </summary>
	DateTime OldestMessageDate { get; }

	bool HasLaterMessages { get; }

	/// <summary>
	/// The date of the latest message loaded so far.
	/// </summary>
	DateTime LatestMessageDate { get; }

	/// <summary>
	/// Starts again from the first page.
	/// </summary>
	void Reset();

	Task<ChatPage> GetOlderMessages(CancellationToken cancellationToken);

	Task<ChatPage> GetLaterMessages(CancellationToken cancellationToken);

	/// <summary>What the user may do with a message of this history (e.g. none in an archive or a search result).</summary>
	ChatMessageActionType GetSupportedMessageActions(IIMMessage message);

	/// <summary>What the user may do with the channel of this history (or with the member of it, when one is selected).</summary>
	ChatChannelActionType GetSupportedChannelActions(ChannelInfo channel, IContact? selectedMember = null);
}
