namespace MailClient.Schedule;

/// <summary>
/// The iCalendar STATUS of an event or task, with the task statuses the user sets; the names used
/// for the same status in different places share a value.
/// </summary>
public enum ScheduleStatus
{
	NeedsAction,
	Tentative,
	Confirmed,
	Cancelled,
	Completed,
	InProcess,
	Deferred,
	WaitingOnSomeoneElse,
	Accepted,
	Declined,
	Pending,
	Provisional,
	RequiresAction,
	NEEDS_ACTION = NeedsAction,
	NotStarted = NeedsAction,
	InProgress = InProcess,
	Waiting = WaitingOnSomeoneElse,
	WaitingForSomeoneElse = WaitingOnSomeoneElse,
	WaitingOnAnotherPerson = WaitingOnSomeoneElse
}
