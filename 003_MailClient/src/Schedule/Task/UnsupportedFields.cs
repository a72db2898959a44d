namespace MailClient.Schedule.Task;

/// <summary>The task fields an account cannot store, and how its tasks are to be handled.</summary>
[Flags]
public enum UnsupportedFields
{
	None = 0,
	Location = 1 << 0,
	AttendeesAndOrganizer = 1 << 1,
	Category = 1 << 2,
	StartDate = 1 << 3,
	Recurrence = 1 << 4,
	Attachments = 1 << 5,
	Reminder = 1 << 6,
	Progress = 1 << 7,
	Sensitivity = 1 << 8,
	Image = 1 << 9,
	Admonishments = 1 << 10,
	DoNotValidateDueWithStartDate = 1 << 11,
	Attachment = Attachments,
	DoesNotSupportAttachments = Attachments,
	Tags = Category
}
