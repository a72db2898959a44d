using MailClient.Accounts;
using MailClient.Storage.Mail.Data;

namespace MailClient.Mac.Spotlight;

/// <summary>An account's store of messages, as the Spotlight indexer follows it.</summary>
public interface IMailRepository
{
	event EventHandler<ItemEventArgs<IMailRepositoryItem>>? AddedItems;

	event EventHandler<ItemPropertyChangedEventArgs<IMailRepositoryItem>>? ModifiedItems;

	event EventHandler<ItemEventArgs<IMailRepositoryItem>>? RemovingItems;
}
