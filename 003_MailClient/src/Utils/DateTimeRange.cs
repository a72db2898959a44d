namespace MailClient.Utils;

/// <summary>
/// A period between two moments, written as "start – end" (one date when both fall on one day).
/// </summary>
public class DateTimeRange
{
	public DateTimeRange(DateTime start, DateTime end)
	{
		Start = start;
		End = end;
	}

	public DateTime Start { get; }

	public DateTime End { get; }

	public override string ToString() => ToString(null, "d", false);

	/// <summary>
	/// The range with the dates in the given format, and the times when asked.
	/// </summary>
	public string ToString(IFormatProvider? formatProvider, string dateFormat, bool includeTime)
	{
		formatProvider ??= DateTimeUtils.PreferredCulture;
		string Format(DateTime value) => includeTime
			? value.ToString(dateFormat, formatProvider) + " " + value.ToString("t", formatProvider)
			: value.ToString(dateFormat, formatProvider);
		if (Start.Date == End.Date && !includeTime)
			return Format(Start);
		return Format(Start) + " \u2013 " + Format(End);
	}
}
