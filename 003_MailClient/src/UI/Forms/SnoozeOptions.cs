namespace MailClient.UI.Forms;

/// <summary>
/// The times a message or reminder can be snoozed to. Lists show them in this order and store
/// the position, so the values run from 0 without gaps.
/// </summary>
public enum SnoozeOptions
{
	LaterToday,
	Tomorrow,
	LaterThisWeek,
	ThisWeekend,
	NextWeek,
}
