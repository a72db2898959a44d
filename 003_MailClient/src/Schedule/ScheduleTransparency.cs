namespace MailClient.Schedule;

/// <summary>How an event shows in free/busy time (iCalendar TRANSP and the busy statuses beside it).</summary>
public enum ScheduleTransparency
{
	Opaque,
	Transparent,
	Tentative,
	OutOfOffice,
	TemporaryOutOfOffice,
	ShowAsWorking,
	Default = Opaque,
	Free = Transparent,
	ShowAsOutofOffice = OutOfOffice
}
