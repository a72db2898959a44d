namespace MailClient.VObject.CalendarParameters;

/// <summary>The names of the iCalendar parameters the calendar properties read.</summary>
public static class ParameterNames
{
	public const string CommonName = "CN";
	public const string SentBy = "SENT-BY";
	public const string TimeZoneId = "TZID";
	public const string ValueType = "VALUE";
	public const string PartStat = "PARTSTAT";
	public const string Role = "ROLE";
	public const string Rsvp = "RSVP";
	public const string CalendarUserType = "CUTYPE";
}
