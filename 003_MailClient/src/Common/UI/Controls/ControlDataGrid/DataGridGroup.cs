using System.Collections;

namespace MailClient.Common.UI.Controls.ControlDataGrid;

/// <summary>
/// A group of rows in a <see cref="ControlDataGrid"/>: the items that share one value (or one
/// interval) of the grouping column, in the order they are shown.
/// </summary>
public class DataGridGroup : IEnumerable
{
	internal readonly List<object> Items = new List<object>();

	internal DataGridGroup(object? membershipValue, GroupInterval? interval, int intervalIndex)
	{
		MembershipValue = membershipValue;
		Interval = interval;
		IntervalIndex = intervalIndex;
	}

	/// <summary>
	/// The value the items of the group share: the upper boundary of the group's interval, or the
	/// grouping value itself when the column has no intervals.
	/// </summary>
	public object? MembershipValue { get; }

	/// <summary>
	/// The interval of the grouping column that the group stands for, if the column has intervals
	/// (its index in the column's intervals, else -1).
	/// </summary>
	internal GroupInterval? Interval { get; }

	internal int IntervalIndex { get; }

	public int Count => Items.Count;

	public object? this[int index] => index >= 0 && index < Items.Count ? Items[index] : null;

	/// <summary>
	/// The caption drawn on the group header.
	/// </summary>
	internal string Text { get; set; } = string.Empty;

	/// <summary>
	/// A collapsed group shows only its header.
	/// </summary>
	internal bool Collapsed { get; set; }

	/// <summary>
	/// Identity of the group across rebuilds of the rows, so collapsed groups stay collapsed.
	/// </summary>
	internal object Key => IntervalIndex >= 0 ? IntervalIndex : MembershipValue ?? DBNull.Value;

	public IEnumerator GetEnumerator() => Items.GetEnumerator();
}
