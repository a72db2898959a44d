// Stand-in for macOS Foundation's NSDate: a point in time (seconds since 2001-01-01 UTC), converting to and from DateTime.
namespace Foundation;

public class NSDate : NSObject, IComparable<NSDate>
{
	private static readonly DateTime ReferenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public NSDate(double secondsSinceReferenceDate)
	{
		SecondsSinceReferenceDate = secondsSinceReferenceDate;
	}

	public double SecondsSinceReferenceDate { get; }

	/// <summary>
	/// An unspecified kind counts as UTC, as in the binding.
	/// </summary>
	public static explicit operator NSDate(DateTime value)
	{
		var utc = value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc);
		return new NSDate((utc - ReferenceDate).TotalSeconds);
	}

	public static explicit operator DateTime(NSDate value) => ReferenceDate.AddSeconds(value.SecondsSinceReferenceDate);

	public int CompareTo(NSDate? other) => other == null ? 1 : SecondsSinceReferenceDate.CompareTo(other.SecondsSinceReferenceDate);

	public override bool Equals(object? obj) => obj is NSDate other && other.SecondsSinceReferenceDate == SecondsSinceReferenceDate;

	public override int GetHashCode() => SecondsSinceReferenceDate.GetHashCode();

	public override string ToString() => ((DateTime)this).ToString("yyyy-MM-dd HH:mm:ss +0000", System.Globalization.CultureInfo.InvariantCulture);
}
