using MailClient.Schedule;
using MailClient.Storage.Query;

namespace MailClient.Storage.Application.Schedule;

/// <summary>
/// Events or tasks of a class (public, private, ...).
/// </summary>
public class ScheduleClassQuery : QueryCondition
{
	public ScheduleClassQuery(ScheduleClass scheduleClass)
	{
		Class = scheduleClass;
	}

	public ScheduleClass Class { get; }

	public override bool Matches(object item) => Equals(GetItemValue(item, "Class"), Class);
}
