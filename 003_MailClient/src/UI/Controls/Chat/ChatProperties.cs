using MailClient.Accounts;
using MailClient.Contact;
using MailClient.IM;
using MailClient.Storage.Application;
using MailClient.Storage.Application.Contact;

namespace MailClient.UI.Controls.Chat;

/// <summary>
/// What a chat view shows: the account, the channel (or contact) and its folders, the thread, and
/// how the messages are shown.
/// </summary>
public class ChatProperties
{
	public ChatProperties(IIMAccount account, IContact contact)
	{
		IMAccount = account;
		Contact = contact;
		ContactFolder = (contact as ContactItem)?.Folder;
		ChatFolder = ContactFolder?.Account?.GetHomeSet(FolderType.Chat).FirstOrDefault();
	}

	public IIMAccount IMAccount { get; }

	/// <summary>
	/// The channel or the contact chatted with.
	/// </summary>
	public IContact Contact { get; }

	/// <summary>
	/// The IM address of the channel or contact.
	/// </summary>
	public ContactIM? ContactIM => Contact?.PrimaryIM;

	/// <summary>
	/// The folder of the contacts of the account (the channel, its members).
	/// </summary>
	public Folder? ContactFolder { get; set; }

	/// <summary>
	/// The folder of the chat messages of the account.
	/// </summary>
	public Folder? ChatFolder { get; set; }

	/// <summary>
	/// The thread shown, or null for the whole channel.
	/// </summary>
	public string? Thread { get; set; }

	/// <summary>
	/// The first message of the thread shown, shown above the replies.
	/// </summary>
	public IIMMessage? ThreadMessage { get; set; }

	/// <summary>
	/// The message after which the unread messages start.
	/// </summary>
	public IIMMessage? HistorySplitIndexMessage { get; set; }

	/// <summary>
	/// The message selected when the chat opens.
	/// </summary>
	public string? PreselectedMessageId { get; set; }

	/// <summary>
	/// The words highlighted in the messages.
	/// </summary>
	public string? HighlightText { get; set; }

	/// <summary>
	/// Shows only the replies to threads (of all channels).
	/// </summary>
	public bool ShowThreadReplies { get; set; }

	/// <summary>
	/// Shows only the messages that mention the user.
	/// </summary>
	public bool ShowMyMentions { get; set; }

	/// <summary>
	/// Shows only the starred messages.
	/// </summary>
	public bool ShowStarred { get; set; }

	/// <summary>
	/// Shows the channel of each message (for views over several channels).
	/// </summary>
	public bool ShowChannelLink { get; set; }

	/// <summary>
	/// Marks the shown messages as read.
	/// </summary>
	public bool UpdateLastRead { get; set; } = true;

	/// <summary>
	/// Messages can be selected.
	/// </summary>
	public bool EnableMessageSelection { get; set; }

	/// <summary>
	/// Messages can be replied to.
	/// </summary>
	public bool CanReplyToMessage { get; set; }
}
