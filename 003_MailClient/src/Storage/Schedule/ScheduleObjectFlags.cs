namespace MailClient.Storage.Schedule;

public enum ScheduleObjectFlags
{
	DeletedFromShared,
	DeliveringReceiving,
	DontProcessiTip,
	NewItem,
	RecurringOriginReseted,
	TimeShifted,
}
