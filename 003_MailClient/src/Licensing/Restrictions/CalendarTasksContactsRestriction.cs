namespace MailClient.Licensing.Restrictions;

public class CalendarTasksContactsRestriction
{
}
