using MailClient.Storage.Query;

namespace MailClient.Storage.Mail.Query;

/// <summary>
/// Items not marked as deleted.
/// </summary>
public class NotDeletedQuery : QueryCondition
{
	public NotDeletedQuery()
	{
	}

	public override bool Matches(object item) => !(GetFieldValue(item, "QueryFlags") is ItemFlags flags && flags.HasFlag(ItemFlags.Deleted));
}
