using MailClient.Storage.Query;

namespace MailClient.Storage.Schedule.Query;

/// <summary>
/// Events or tasks with attendees (meetings, assigned tasks).
/// </summary>
public class HasAttendeesQuery : QueryCondition
{
	public HasAttendeesQuery()
	{
	}

	public override bool Matches(object item) => GetItemValue(item, "Attendees") is System.Collections.ICollection { Count: > 0 };
}
