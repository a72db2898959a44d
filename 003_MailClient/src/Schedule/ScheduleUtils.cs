namespace MailClient.Schedule;

public static class ScheduleUtils
{
}
