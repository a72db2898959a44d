namespace MailClient.UI.Forms;

/// <summary>
/// The times a message or reminder can be snoozed to. Lists show them in this order and store
/// the position, so the values run from 0 without gaps. The names with underscores are other
/// spellings of the same values.
/// </summary>
public enum SnoozeOptions
{
	LaterToday,
	Tomorrow,
	LaterThisWeek,
	ThisWeekend,
	NextWeek,

	Later_Today = LaterToday,
	Later_This_Week = LaterThisWeek,
	This_Weekend = ThisWeekend,
	Next_Week = NextWeek,
}
