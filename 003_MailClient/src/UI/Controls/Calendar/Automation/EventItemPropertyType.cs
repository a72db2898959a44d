/*
 * Lists the calendar event fields, from summary, times and location to whether the event has any
 * attachment.
 */
namespace MailClient.UI.Controls.Calendar.Automation
{
    internal enum EventItemPropertyType
    {
        Summary,
        DateTimeStart,
        DateTimeEnd,
        Location,
        Description,
        Recurrence,
        Reminder,
        HasAtleastOneAttachment
    }
}
