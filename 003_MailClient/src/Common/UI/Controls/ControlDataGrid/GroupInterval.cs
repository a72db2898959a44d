namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// One group of a column that groups its values by ranges. The intervals of a column are listed
/// in ascending order; a value belongs to the first interval whose upper boundary it does not
/// pass (see <see cref="Contains"/>). A null upper boundary takes every remaining value.
/// </summary>
public class GroupInterval
{
	public GroupInterval(object? upperBoundary, string text)
	{
		UpperBoundary = upperBoundary;
		Text = text;
	}

	public object? UpperBoundary { get; }

	public string Text { get; }

	/// <summary>
	/// Whether the value falls at or below this interval's upper boundary. Dates and whole numbers
	/// (int) end their range before the boundary, as a boundary at 00:00 of a day starts the next
	/// group; long, bool and enum boundaries name a last value that still belongs to the group.
	/// </summary>
	public bool Contains(object? value, Comparison<object?>? comparison = null)
	{
		if (UpperBoundary == null)
			return true;
		if (value == null)
			return true;

		int result;
		if (comparison != null)
		{
			result = comparison(value, UpperBoundary);
		}
		else
		{
			result = CompareValues(value, UpperBoundary);
		}

		if (result < 0)
			return true;
		if (result > 0)
			return false;
		return UpperBoundary is long || UpperBoundary is bool || UpperBoundary.GetType().IsEnum;
	}

	/// <summary>
	/// Compares a value with a boundary, converting numbers, enums and bools to a common type.
	/// </summary>
	internal static int CompareValues(object value, object boundary)
	{
		if (value is DateTime dv && boundary is DateTime db)
			return dv.CompareTo(db);
		if (IsNumeric(value) && IsNumeric(boundary))
		{
			if (value is float || value is double || boundary is float || boundary is double)
				return Convert.ToDouble(value).CompareTo(Convert.ToDouble(boundary));
			return Convert.ToDecimal(value).CompareTo(Convert.ToDecimal(boundary));
		}
		if (value.GetType() == boundary.GetType() && value is IComparable comparable)
			return comparable.CompareTo(boundary);
		return string.Compare(Convert.ToString(value), Convert.ToString(boundary), StringComparison.CurrentCultureIgnoreCase);
	}

	private static bool IsNumeric(object value)
	{
		if (value.GetType().IsEnum)
			return true;
		switch (Type.GetTypeCode(value.GetType()))
		{
			case TypeCode.Boolean:
			case TypeCode.Byte:
			case TypeCode.SByte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
			case TypeCode.UInt64:
			case TypeCode.Single:
			case TypeCode.Double:
			case TypeCode.Decimal:
				return true;
			default:
				return false;
		}
	}
}
