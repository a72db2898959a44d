namespace MailClient.Schedule.Itip;

/// <summary>An action to take on a scheduling message, and the calendar user it is for.</summary>
public class ItipAction
{
	public ItipAction(ItipActionType type, Uri? calendarUser = null)
	{
		Type = type;
		CalendarUser = calendarUser!;
	}

	public ItipActionType Type { get; }

	/// <summary>The calendar user (e.g. the attendee to invite) the action is for.</summary>
	public Uri CalendarUser { get; }
}
