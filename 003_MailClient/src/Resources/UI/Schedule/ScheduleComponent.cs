/*
 * Declares an empty public class with no members or behavior.
 */
namespace MailClient.Resources.UI.Schedule;

public class ScheduleComponent
{
}
