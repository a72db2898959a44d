namespace MailClient.Schedule.Event;

/// <summary>
/// Where an event is drawn in a day column, as fractions of the column's width: in the day it
/// starts on, and (for an event running past midnight) in the next day.
/// </summary>
public class EventSizeAndLocation
{
	public float RelativePosition { get; set; }

	public float RelativeWidth { get; set; }

	public float RelativePosition2 { get; set; }

	public float RelativeWidth2 { get; set; }
}
