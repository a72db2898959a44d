namespace MailClient.UI.Schedule.Recurrence;

public interface IRecurrenceRule
{
}
