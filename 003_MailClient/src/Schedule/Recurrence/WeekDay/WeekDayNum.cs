namespace MailClient.Schedule.Recurrence.WeekDay;

/// <summary>A BYDAY entry of a recurrence rule: a weekday, optionally the n-th of the month or year (negative from the end; 0 for every one).</summary>
public sealed record WeekDayNum(DayOfWeek Day, int OrderWeek = 0)
{
	private static readonly string[] Codes = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

	public override string ToString() => (OrderWeek != 0 ? OrderWeek.ToString() : string.Empty) + Codes[(int)Day];

	public static WeekDayNum Parse(string text)
	{
		text = text.Trim().ToUpperInvariant();
		if (text.Length < 2)
			throw new FormatException($"'{text}' is not a weekday.");
		int day = Array.IndexOf(Codes, text.Substring(text.Length - 2));
		if (day < 0)
			throw new FormatException($"'{text}' is not a weekday.");
		string order = text.Substring(0, text.Length - 2).TrimStart('+');
		return new WeekDayNum((DayOfWeek)day, order.Length == 0 ? 0 : int.Parse(order, System.Globalization.CultureInfo.InvariantCulture));
	}
}
