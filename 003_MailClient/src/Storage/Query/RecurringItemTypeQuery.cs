using MailClient.Schedule.Recurrence;

namespace MailClient.Storage.Query;

/// <summary>
/// Events or tasks of some recurrence types (single, master, occurrence, ...).
/// </summary>
public class RecurringItemTypeQuery : QueryCondition
{
	public RecurringItemTypeQuery(params RecurringItemType[] types)
	{
		Types = types;
	}

	public IReadOnlyList<RecurringItemType> Types { get; }

	public override bool Matches(object item) => GetItemValue(item, "Type") is RecurringItemType type && Types.Contains(type);
}
