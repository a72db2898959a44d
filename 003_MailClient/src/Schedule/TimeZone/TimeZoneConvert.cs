namespace MailClient.Schedule.TimeZone;

public static class TimeZoneConvert
{
}
