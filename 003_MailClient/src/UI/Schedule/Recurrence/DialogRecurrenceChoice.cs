/*
 * Enumerates a recurrence dialog's answers: cancelling, or which occurrences apply.
 */
namespace MailClient.UI.Schedule.Recurrence;

public enum DialogRecurrenceChoice
{
	All,
	Cancel,
	Cancelled,
	Master,
	ThisAndFuture,
	ThisOccurrence,
}
