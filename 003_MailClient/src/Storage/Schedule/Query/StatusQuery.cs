using MailClient.Storage.Query;
using MailClient.Schedule;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Events or tasks of a status.
/// </summary>
public class StatusQuery : QueryCondition
{
	public StatusQuery(ScheduleStatus status)
	{
		Status = status;
	}

	public ScheduleStatus Status { get; }

	public override bool Matches(object item) => Equals(GetItemValue(item, "Status"), Status);
}
