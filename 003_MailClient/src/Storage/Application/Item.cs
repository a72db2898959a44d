namespace MailClient.Storage.Application;

/// <summary>
/// A stored item of a kind (TItem) whose stored record is a TRepositoryItem.
/// </summary>
public abstract class Item<TItem, TRepositoryItem> : StoredItem
	where TItem : Item<TItem, TRepositoryItem>
{
}
