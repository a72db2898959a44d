using MailClient.Storage.Application.Schedule;

namespace MailClient.Storage.Schedule;

/// <summary>
/// The state bits of a stored event or task (the low bits are ScheduleFlags).
/// </summary>
[Flags]
public enum ScheduleObjectFlags
{
	None = 0,
	FromDifferentCalendar = ScheduleFlags.FromDifferentCalendar,
	Shared = ScheduleFlags.Shared,
	DeletedFromShared = 4,
	DeliveringReceiving = 8,
	DontProcessiTip = 16,
	NewItem = 32,
	RecurringOriginReseted = 64,
	TimeShifted = 128,
	Private = 256,
	Picture = 512,
	AllDayEvent = 1024,
}
