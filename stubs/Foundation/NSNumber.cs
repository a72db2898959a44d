// Stand-in for macOS Foundation's NSNumber: a boxed number or boolean.
using System.Globalization;

namespace Foundation;

/// <summary>
/// Only int, long, ulong, double and bool values are kept here, while Foundation's NSNumber also
/// keeps float, short, byte and other kinds.
/// </summary>
public class NSNumber : NSObject, IComparable<NSNumber>
{
	private readonly object value;

	public NSNumber(int value) { this.value = value; }
	public NSNumber(long value) { this.value = value; }
	public NSNumber(ulong value) { this.value = value; }
	public NSNumber(double value) { this.value = value; }
	public NSNumber(bool value) { this.value = value; }

	public static NSNumber FromInt32(int value) => new NSNumber(value);

	public static NSNumber FromBoolean(bool value) => new NSNumber(value);

	public bool BoolValue => value is bool b ? b : Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;

	public int Int32Value => unchecked((int)Int64Value);

	public long Int64Value => value switch
	{
		bool b => b ? 1 : 0,
		double d => (long)d,
		ulong u => unchecked((long)u),
		_ => Convert.ToInt64(value, CultureInfo.InvariantCulture),
	};

	public ulong UInt64Value => value switch
	{
		bool b => b ? 1UL : 0UL,
		double d => (ulong)d,
		ulong u => u,
		_ => unchecked((ulong)Convert.ToInt64(value, CultureInfo.InvariantCulture)),
	};

	public double DoubleValue => value is bool b ? (b ? 1 : 0) : Convert.ToDouble(value, CultureInfo.InvariantCulture);

	internal bool IsBoolean => value is bool;

	internal bool IsReal => value is double;

	public int CompareTo(NSNumber? other) => other == null ? 1 : DoubleValue.CompareTo(other.DoubleValue);

	public override bool Equals(object? obj) => obj is NSNumber other && (IsReal || other.IsReal ? DoubleValue == other.DoubleValue : Int64Value == other.Int64Value && UInt64Value == other.UInt64Value);

	public override int GetHashCode() => DoubleValue.GetHashCode();

	public override string ToString() => value is bool b ? (b ? "1" : "0") : Convert.ToString(value, CultureInfo.InvariantCulture)!;
}
