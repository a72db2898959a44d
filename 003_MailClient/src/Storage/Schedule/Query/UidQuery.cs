using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Events or tasks with a component uid (and, for an occurrence, its recurrence id).
/// </summary>
public class UidQuery : QueryCondition
{
	public UidQuery(string uid)
	{
		Uid = uid;
	}

	public UidQuery(string uid, DateTime recurrenceIdUtc)
		: this(uid)
	{
		RecurrenceIdUtc = recurrenceIdUtc;
	}

	public string Uid { get; }

	public DateTime? RecurrenceIdUtc { get; }

	public override bool Matches(object item) => Equals(GetItemValue(item, "ComponentUid"), Uid)
		&& (RecurrenceIdUtc == null || Equals(GetItemValue(item, "RecurrenceIdUtc"), RecurrenceIdUtc));
}
