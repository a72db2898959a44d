using MailClient.VObject.CalendarProperties;

namespace MailClient.VObject;

/// <summary>An iCalendar object (VCALENDAR).</summary>
public class Calendar : Component
{
	public Calendar()
		: base("VCALENDAR")
	{
	}

	/// <summary>Reads a calendar.</summary>
	/// <exception cref="FormatException">The text is not an iCalendar object.</exception>
	public Calendar(TextReader reader)
		: this()
	{
		Load(new ContentLineReader(reader), this);
	}

	/// <summary>The iTIP method; null for a calendar that is not a scheduling message.</summary>
	public Method? Method
	{
		get => Properties.Find<Method>();
		set => Properties.Set("METHOD", value);
	}

	public ProdId? ProductId
	{
		get => Properties.Find<ProdId>();
		set => Properties.Set("PRODID", value);
	}
}
