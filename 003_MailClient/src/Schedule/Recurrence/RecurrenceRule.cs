namespace MailClient.Schedule.Recurrence;

public static class RecurrenceRule
{
}
