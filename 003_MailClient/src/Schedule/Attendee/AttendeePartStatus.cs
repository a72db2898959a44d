/*
 * Wraps a standard participation status in a record, so two instances holding the same status
 * compare equal.
 */
namespace MailClient.Schedule.Attendee;

/// <summary>An attendee's participation status.</summary>
public sealed record AttendeePartStatus(StandardAttendeePartStatus PartStatus)
{
	public static AttendeePartStatus NeedsAction { get; } = new(StandardAttendeePartStatus.NeedsAction);

	public override string ToString() => PartStatus.ToString();
}
