/*
 * Flags combinable with bitwise OR, one bit per field the account cannot store.
 */
namespace MailClient.Schedule.Event;

/// <summary>The event fields an account cannot store.</summary>
[Flags]
public enum UnsupportedFields
{
	/// <summary>
	/// Zero means every field is supported.
	/// </summary>
	None = 0,
	Attachments = 1 << 0,
	NonFileAttachments = 1 << 1,
	RestrictedAttachments = 1 << 2,
	RemoveFiles = 1 << 3,
	InsertImage = 1 << 4,
	Participants = 1 << 5,
	Private = 1 << 6,
	Reminder = 1 << 7,
	Categories = 1 << 8,
	ReadOnlyForReason = 1 << 9,
	Recurrence = 1 << 10,
	/// <summary>
	/// Alias with the same bit as Categories, so testing either finds both.
	/// </summary>
	Tags = Categories
}
