/*
 * Wraps a DateTime trimmed to midnight, so equality, ordering and hashing compare whole days only,
 * with earlier days sorting first.
 */
namespace MailClient.UI.Controls.Calendar;

/// <summary>
/// A calendar day without a time of day (the days of the weather forecast).
/// </summary>
public readonly struct DateOnly : IEquatable<DateOnly>, IComparable<DateOnly>
{
	private readonly DateTime date;

	public DateOnly(int year, int month, int day)
	{
		// DateTime throws for impossible days such as 30 February.
		date = new DateTime(year, month, day);
	}

	private DateOnly(DateTime date)
	{
		// Dropping the time of day here makes FromDateTime and AddDays return equal values for any
		// times on the same day.
		this.date = date.Date;
	}

	public int Year => date.Year;

	public int Month => date.Month;

	public int Day => date.Day;

	public DayOfWeek DayOfWeek => date.DayOfWeek;

	public static DateOnly FromDateTime(DateTime dateTime) => new DateOnly(dateTime);

	/// <summary>
	/// The start of the day.
	/// </summary>
	public DateTime ToDateTime() => date;

	/// <summary>
	/// Adds whole days and trims again; a negative count moves backwards.
	/// </summary>
	public DateOnly AddDays(int days) => new DateOnly(date.AddDays(days));

	public bool Equals(DateOnly other) => date == other.date;

	public override bool Equals(object? obj) => obj is DateOnly other && Equals(other);

	public override int GetHashCode() => date.GetHashCode();

	public int CompareTo(DateOnly other) => date.CompareTo(other.date);

	public static bool operator ==(DateOnly left, DateOnly right) => left.Equals(right);

	public static bool operator !=(DateOnly left, DateOnly right) => !left.Equals(right);

	public override string ToString() => date.ToShortDateString();
}
