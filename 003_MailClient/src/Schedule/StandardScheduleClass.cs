namespace MailClient.Schedule;

/// <summary>The iCalendar CLASS values; Default and None leave the class unset.</summary>
public enum StandardScheduleClass
{
	Default,
	Public,
	Private,
	Confidential,
	None = Default
}
