namespace MailClient.Schedule.Recurrence;

public enum RecurrenceFrequency
{
	Daily,
	Hourly,
	Minutely,
	Monthly,
	None,
	Secondly,
	Weekly,
	Yearly,
}
