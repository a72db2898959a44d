namespace MailClient.Storage.Contact.Query;

public static class DayOfTheYearQuery
{
	/// <summary>The day of the year of a date, counted as in a leap year (1 March is always day 61), so that yearly dates compare the same every year.</summary>
	public static int DateTimeToDayOfTheYear(DateTime date)
	{
		int day = date.DayOfYear;
		return !DateTime.IsLeapYear(date.Year) && date.Month > 2 ? day + 1 : day;
	}
}
