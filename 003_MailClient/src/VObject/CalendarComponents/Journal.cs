namespace MailClient.VObject.CalendarComponents;

/// <summary>A VJOURNAL (a dated note).</summary>
public class Journal : Component
{
	public Journal()
		: base("VJOURNAL")
	{
	}
}
