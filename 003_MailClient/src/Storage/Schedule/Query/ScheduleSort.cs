namespace MailClient.Storage.Schedule.Query;

public enum ScheduleSort
{
	Account,
	Created,
	Description,
	End,
	Folder,
	Location,
	RecurrenceId,
	Start,
	Summary,
	TodoGroup,
	Type,
	Uid,
	Updated,
}
