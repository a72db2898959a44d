using MailClient.Storage.Query;

namespace MailClient.Contact.Query;

/// <summary>Events and tasks that the user has not declined.</summary>
public class NonDeclinedQuery : QueryCondition
{
	public override bool Matches(object item)
	{
		object? status = GetItemValue(item, "UserStatus") ?? GetItemValue(item, "Status");
		return !(status is MailClient.Schedule.ScheduleStatus scheduleStatus && scheduleStatus == MailClient.Schedule.ScheduleStatus.Declined);
	}
}
