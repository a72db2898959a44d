using MailClient.Storage.Query;
using MailClient.Storage.Application;

namespace MailClient.Storage.IndexedAttachment.Query;

/// <summary>
/// Indexed attachments that come from items of some types (ItemType bits).
/// </summary>
public class ParentItemTypeQuery : QueryCondition
{
	public ParentItemTypeQuery(ulong itemTypes)
	{
		ItemTypes = itemTypes;
	}

	public ulong ItemTypes { get; }

	public override bool Matches(object item) => GetItemValue(item, "ParentItemType") is ItemType type && ((ulong)type & ItemTypes) != 0;
}
