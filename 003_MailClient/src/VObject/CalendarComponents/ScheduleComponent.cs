/*
 * Shared base of the schedulable components, giving typed access to their UID, SUMMARY,
 * DESCRIPTION, DTSTART, ORGANIZER, ATTENDEE and SEQUENCE properties; each accessor reads or
 * replaces an entry of the component's property collection on every call and holds no state of its
 * own.
 */
using MailClient.VObject.CalendarProperties;
using MailClient.VObject.Properties;

namespace MailClient.VObject.CalendarComponents;

/// <summary>A component that can be scheduled between calendar users: an event or a task.</summary>
public abstract class ScheduleComponent : Component
{
	protected ScheduleComponent(string name)
		: base(name)
	{
	}

	public string? Uid
	{
		get => Properties.Find<TextProperty>("UID")?.Text;
		set => Properties.Set("UID", value == null ? null : new TextProperty("UID", value));
	}

	public string? Summary
	{
		get => Properties.Find<TextProperty>("SUMMARY")?.Text;
		set => Properties.Set("SUMMARY", value == null ? null : new TextProperty("SUMMARY", value));
	}

	public string? Description
	{
		get => Properties.Find<TextProperty>("DESCRIPTION")?.Text;
		set => Properties.Set("DESCRIPTION", value == null ? null : new TextProperty("DESCRIPTION", value));
	}

	/// <summary>The DTSTART property; null when the component has none.</summary>
	public Property? Start => Properties.Find("DTSTART");

	public Organizer? Organizer
	{
		get => Properties.Find<Organizer>();
		set => Properties.Set("ORGANIZER", value);
	}

	public IEnumerable<Attendee> Attendees => Properties.FindAll<Attendee>();

	/// <summary>The SEQUENCE number; 0 when absent.</summary>
	public int Sequence
	{
		// Absent or non-numeric SEQUENCE text fails the parse and yields 0, so a value such as
		// "abc" reads as 0.
		get => int.TryParse(Properties.Find<TextProperty>("SEQUENCE")?.Text, out int sequence) ? sequence : 0;
		// Written with the invariant culture so the number comes out as plain digits whatever the
		// current culture is.
		set => Properties.Set("SEQUENCE", new TextProperty("SEQUENCE", value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
	}
}
