using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarComponents;

/// <summary>A VEVENT.</summary>
public class Event : ScheduleComponent
{
	public Event()
		: base("VEVENT")
	{
	}

	/// <summary>The DTEND property; null when the event has none.</summary>
	public Property? End => Properties.Find("DTEND");
}
