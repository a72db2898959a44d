namespace MailClient.Schedule;

/// <summary>The access classification of an event or task (iCalendar CLASS).</summary>
public sealed record ScheduleClass(StandardScheduleClass Class)
{
	public static ScheduleClass None { get; } = new(StandardScheduleClass.None);

	public override string ToString() => Class.ToString();
}
