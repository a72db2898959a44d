namespace MailClient.Storage.Query;

/// <summary>
/// Items that have all the given flag bits (see StoredItem.QueryFlags).
/// </summary>
public class ItemFlagsQuery : FieldQuery<ulong>
{
	public ItemFlagsQuery(ItemFlags flags)
		: base("QueryFlags", (ulong)flags)
	{
	}

	public override bool Matches(object item) => GetFieldValue(item, Name) is ItemFlags flags && ((ulong)flags & Value) == Value;
}
