using MailClient.Storage.Application;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// The order of the agenda: items by their due time (items without a due date after the dated
/// ones), items of a whole day before the timed items of that day, then by their summary.
/// </summary>
public class AggregatedTodoItemComparer
{
	private readonly DateTime today;

	public AggregatedTodoItemComparer(DateTime today)
	{
		this.today = today.Date;
	}

	public int Compare(ITodoItem? x, ITodoItem? y)
	{
		if (ReferenceEquals(x, y))
			return 0;
		if (x == null)
			return 1;
		if (y == null)
			return -1;
		DateTime dueX = SortDate(x);
		DateTime dueY = SortDate(y);
		int result = dueX.Date.CompareTo(dueY.Date);
		if (result != 0)
			return result;
		// On the same day, whole-day items come first, then by time.
		result = y.DateOnly.CompareTo(x.DateOnly);
		if (result != 0)
			return result;
		result = dueX.CompareTo(dueY);
		if (result != 0)
			return result;
		return string.Compare(x.Summary, y.Summary, StringComparison.CurrentCultureIgnoreCase);
	}

	/// <summary>
	/// The date an item is sorted by: its due date; overdue items stay on today.
	/// </summary>
	private DateTime SortDate(ITodoItem item)
	{
		DateTime due = item.Due;
		if (due == DateTime.MinValue || due == DateTime.MaxValue)
			return DateTime.MaxValue;
		return due.Date < today ? today + due.TimeOfDay : due;
	}
}
