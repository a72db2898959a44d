namespace MailClient.Schedule.Recurrence;

/// <summary>The FREQ of a recurrence rule; None (also Never) for an item that does not recur.</summary>
public enum RecurrenceFrequency
{
	None,
	Secondly,
	Minutely,
	Hourly,
	Daily,
	Weekly,
	Monthly,
	Yearly,
	Never = None
}
