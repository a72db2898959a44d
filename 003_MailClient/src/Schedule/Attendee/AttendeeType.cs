namespace MailClient.Schedule.Attendee;

/// <summary>What kind of calendar user an attendee is.</summary>
public sealed record AttendeeType(StandardAttendeeType Type)
{
	public static AttendeeType Person { get; } = new(StandardAttendeeType.Individual);

	public override string ToString() => Type.ToString();
}
