namespace MailClient.Schedule.Event;

/// <summary>A calendar event.</summary>
public interface IEvent : IScheduleObject
{
	/// <summary>The link to the online meeting of the event; null when it has none.</summary>
	Uri? OnlineMeetingUri { get; set; }

	/// <summary>Whether the event spans more than one day.</summary>
	bool IsMultiday();
}
