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

	/// <summary>The item in the user's calendar the object stands for; null when there is none yet.</summary>
	public IScheduleObject? MatchingObject { get; set; }
}
