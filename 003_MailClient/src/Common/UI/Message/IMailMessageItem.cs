using MailClient.UI.Controls;

namespace MailClient.Common.UI.Message;

/// <summary>
/// A message row of a message list.
/// </summary>
public interface IMailMessageItem
{
	bool IsUnread { get; }

	MailSyncState SyncState { get; }
}
