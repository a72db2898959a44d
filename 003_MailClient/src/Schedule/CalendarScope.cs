namespace MailClient.Schedule;

/// <summary>Which part of a recurring item a calendar is made of: the whole series or the selected occurrence.</summary>
public enum CalendarScope
{
	All,
	Selected
}
