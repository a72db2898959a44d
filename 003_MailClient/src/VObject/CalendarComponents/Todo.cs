using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarComponents;

/// <summary>A VTODO (task).</summary>
public class Todo : ScheduleComponent
{
	public Todo()
		: base("VTODO")
	{
	}

	/// <summary>The DUE property; null when the task has none.</summary>
	public Property? Due => Properties.Find("DUE");
}
