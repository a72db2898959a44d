/*
 * Declares a class with no members and no base type.
 */
namespace MailClient;

public class ControlSidebarBoxCalendar
{
}
