namespace MailClient.Schedule.Attendee;

/// <summary>An attendee's role in a meeting.</summary>
public sealed record AttendeeRole(StandardAttendeeRole Role)
{
	public static AttendeeRole ReqParticipant { get; } = new(StandardAttendeeRole.RequiredParticipant);

	public override string ToString() => Role.ToString();
}
