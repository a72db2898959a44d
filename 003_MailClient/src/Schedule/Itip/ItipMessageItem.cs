namespace MailClient.Schedule.Itip;

/// <summary>One schedule object (an event, a task, or one occurrence) in a scheduling message.</summary>
public class ItipMessageItem
{
	public ItipMessageItem(IScheduleObject scheduleObject)
	{
		ScheduleObject = scheduleObject;
	}

	public IScheduleObject ScheduleObject { get; }

	public ItipMessageItemFlags Flags { get; set; }
}
