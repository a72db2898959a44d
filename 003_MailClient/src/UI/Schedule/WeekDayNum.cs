namespace MailClient.UI.Schedule;

public class WeekDayNum
{
}
