using MailClient.Storage.Query;

namespace MailClient.Storage.Contact.Query;

/// <summary>
/// Contacts whose birthday falls in a range: of dates, or of days of the year (see DayOfTheYearQuery).
/// </summary>
public class BirthdayQuery : QueryCondition
{
	readonly Func<DateTime, bool> test;

	public BirthdayQuery(DateTime from, DateTime to)
	{
		test = birthday => birthday >= from && birthday <= to;
	}

	/// <summary>Days of the year from..to; with wrapAround, a range whose end is before its start goes over the new year.</summary>
	public BirthdayQuery(int fromDay, int toDay, bool wrapAround)
	{
		test = birthday =>
		{
			int day = DayOfTheYearQuery.DateTimeToDayOfTheYear(birthday);
			return fromDay <= toDay || !wrapAround ? day >= fromDay && day <= toDay : day >= fromDay || day <= toDay;
		};
	}

	public override bool Matches(object item) => GetFieldValue(item, "Due") is DateTime birthday && birthday != DateTime.MinValue && test(birthday);
}
