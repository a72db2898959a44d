namespace MailClient.UI.Forms;

public enum SnoozeOptions
{
	LaterThisWeek,
	LaterToday,
	Later_This_Week,
	Later_Today,
	NextWeek,
	Next_Week,
	ThisWeekend,
	This_Weekend,
	Tomorrow,
}
