using MailClient.Schedule.Event;

namespace MailClient.Utils;

/// <summary>
/// The layout of events in the calendar views: the columns that overlapping events share in the
/// day columns of the week view, and the rows (lanes) of multi-day events in the week and month
/// views.
/// </summary>
public static class CalendarUtils
{
	/// <summary>
	/// Where an event stands in its day column: its column among the overlapping events (Order), the
	/// number of columns (Count) and how many columns it spans; the second set is for the part
	/// after midnight of an event that goes on into the next day.
	/// </summary>
	public class EventSizeAndLocation
	{
		public int Order { get; set; }

		public int Count { get; set; } = 1;

		public int Span { get; set; } = 1;

		public int Order2 { get; set; }

		public int Count2 { get; set; } = 1;

		public int Span2 { get; set; } = 1;

		/// <summary>The left of the first part as a fraction of the column width.</summary>
		public float RelativePosition => Count > 0 ? (float)Order / Count : 0;

		/// <summary>The width of the first part as a fraction of the column width.</summary>
		public float RelativeWidth => Count > 0 ? (float)Span / Count : 1;

		/// <summary>The left of the second part as a fraction of the column width.</summary>
		public float RelativePosition2 => Count2 > 0 ? (float)Order2 / Count2 : 0;

		/// <summary>The width of the second part as a fraction of the column width.</summary>
		public float RelativeWidth2 => Count2 > 0 ? (float)Span2 / Count2 : 1;
	}

	private sealed class Segment
	{
		public Segment(IEvent ev, DateTime start, DateTime end, bool secondPart)
		{
			Event = ev;
			Start = start;
			End = end;
			SecondPart = secondPart;
		}

		public IEvent Event { get; }

		public DateTime Start { get; }

		public DateTime End { get; }

		public bool SecondPart { get; }

		public int Column { get; set; }

		public int Count { get; set; } = 1;

		public int Span { get; set; } = 1;
	}

	/// <summary>
	/// Whether the event lasts over more than one day.
	/// </summary>
	public static bool IsMultiday(IEvent ev) => ev.IsMultiday();

	/// <summary>
	/// Whether the time from start to end lasts a whole day or longer (the multi-day strip of the
	/// week view; shorter times that go over midnight span two day columns).
	/// </summary>
	public static bool IsMultiday(DateTime start, DateTime end) => end - start >= TimeSpan.FromDays(1);

	/// <summary>
	/// Whether the event takes place (partly) on the day.
	/// </summary>
	public static bool IsInDay(IEvent ev, DateTime day)
	{
		DateTime dayStart = day.Date;
		DateTime dayEnd = dayStart.AddDays(1);
		return ev.StartLocal < dayEnd && (ev.EndLocal > dayStart || (ev.EndLocal == ev.StartLocal && ev.StartLocal >= dayStart));
	}

	/// <summary>
	/// Whether the event ends on a later day than it starts (an end at midnight belongs to the day
	/// before).
	/// </summary>
	public static bool SpansLocalMidnight(IEvent ev) => SpansLocalMidnight(ev.StartLocal, ev.EndLocal);

	/// <summary>
	/// Whether the time from start to end goes over midnight (an end at midnight belongs to the
	/// day before).
	/// </summary>
	public static bool SpansLocalMidnight(DateTime start, DateTime end)
	{
		DateTime lastDay = end > start ? end.AddTicks(-1).Date : start.Date;
		return lastDay != start.Date;
	}

	/// <summary>
	/// Lays out the timed events of the visible days side by side where they overlap. An event
	/// that goes over midnight has a part in each of the two days. The end of a part (for the
	/// overlap) comes from getSegmentEnd, which knows the minimum height of an event.
	/// </summary>
	public static void GetEventRelativePositions(Dictionary<IEvent, EventSizeAndLocation> positions, IEnumerable<IEvent>? events, IEnumerable<DateTime> visibleDays, Func<IEvent?, DateTime, DateTime> getSegmentEnd)
	{
		positions.Clear();
		if (events == null)
			return;
		List<IEvent> timed = events.Where(e => e != null && !e.IsMultiday() && !(e is MailClient.Storage.Application.Event.EventItem item && item.IsAllDay())).ToList();
		foreach (DateTime day in visibleDays.Select(d => d.Date).Distinct())
		{
			var segments = new List<Segment>();
			foreach (IEvent ev in timed)
			{
				if (!IsInDay(ev, day))
					continue;
				bool secondPart = ev.StartLocal.Date != day;
				DateTime start = secondPart ? day : ev.StartLocal;
				DateTime end = getSegmentEnd(ev, day);
				if (end < start)
					end = start;
				segments.Add(new Segment(ev, start, end, secondPart));
			}
			LayoutDay(segments);
			foreach (Segment segment in segments)
			{
				if (!positions.TryGetValue(segment.Event, out EventSizeAndLocation? position))
				{
					position = new EventSizeAndLocation();
					positions[segment.Event] = position;
				}
				if (segment.SecondPart)
				{
					position.Order2 = segment.Column;
					position.Count2 = segment.Count;
					position.Span2 = segment.Span;
				}
				else
				{
					position.Order = segment.Column;
					position.Count = segment.Count;
					position.Span = segment.Span;
				}
			}
		}
	}

	/// <summary>
	/// Puts the parts of one day into columns: overlapping parts form a cluster whose columns are
	/// filled from the left; a part spans to the right as long as no part of a later column
	/// overlaps it.
	/// </summary>
	private static void LayoutDay(List<Segment> segments)
	{
		segments.Sort((a, b) =>
		{
			int c = a.Start.CompareTo(b.Start);
			return c != 0 ? c : b.End.CompareTo(a.End);
		});
		int index = 0;
		while (index < segments.Count)
		{
			// A cluster: parts that overlap one another, directly or through others.
			var cluster = new List<Segment> { segments[index] };
			DateTime clusterEnd = segments[index].End;
			int next = index + 1;
			while (next < segments.Count && segments[next].Start < clusterEnd)
			{
				cluster.Add(segments[next]);
				if (segments[next].End > clusterEnd)
					clusterEnd = segments[next].End;
				next++;
			}

			var columnEnds = new List<DateTime>();
			foreach (Segment segment in cluster)
			{
				int column = columnEnds.FindIndex(end => end <= segment.Start);
				if (column < 0)
				{
					column = columnEnds.Count;
					columnEnds.Add(segment.End);
				}
				else
				{
					columnEnds[column] = segment.End;
				}
				segment.Column = column;
			}
			int count = columnEnds.Count;
			foreach (Segment segment in cluster)
			{
				segment.Count = count;
				int span = 1;
				for (int column = segment.Column + 1; column < count; column++)
				{
					bool blocked = cluster.Any(o => o.Column == column && o.Start < segment.End && o.End > segment.Start);
					if (blocked)
						break;
					span++;
				}
				segment.Span = span;
			}
			index = next;
		}
	}

	/// <summary>
	/// Gives every multi-day event of the week its row above the day columns: the earliest (and,
	/// on the same start, the longest) events take the first free rows.
	/// </summary>
	public static void SetMultidayEventsOrders(Dictionary<IEvent, int> orders, IEnumerable<IEvent>? events, DateTime weekStart, DateTime weekEnd)
	{
		orders.Clear();
		if (events == null)
			return;
		DateTime rangeStart = weekStart.Date;
		DateTime rangeEnd = weekEnd.Date.AddDays(1);
		List<IEvent> multiday = events
			.Where(e => e != null && (e.IsMultiday() || (e is MailClient.Storage.Application.Event.EventItem item && item.IsAllDay())))
			.Where(e => e.StartLocal < rangeEnd && LastDay(e) >= rangeStart)
			.OrderBy(e => e.StartLocal)
			.ThenByDescending(e => e.EndLocal - e.StartLocal)
			.ToList();
		var rowEnds = new List<DateTime>();
		foreach (IEvent ev in multiday)
		{
			DateTime first = ev.StartLocal.Date < rangeStart ? rangeStart : ev.StartLocal.Date;
			int row = rowEnds.FindIndex(lastDay => lastDay < first);
			if (row < 0)
			{
				row = rowEnds.Count;
				rowEnds.Add(LastDay(ev));
			}
			else
			{
				rowEnds[row] = LastDay(ev);
			}
			orders[ev] = row;
		}
	}

	/// <summary>
	/// Gives every event of the visible weeks of the month view its row in each week it is shown
	/// in (-1 in the weeks it is not in): the earliest (and, on the same start, the longest)
	/// events take the first free rows of the days they cover.
	/// </summary>
	public static void UpdateEventsOrders(Dictionary<IEvent, int[]> orders, IEnumerable<IEvent>? events, int visibleWeeks, DateTime monthStartDate)
	{
		orders.Clear();
		if (events == null || visibleWeeks <= 0)
			return;
		List<IEvent> sorted = events
			.Where(e => e != null)
			.OrderBy(e => e.StartLocal.Date)
			.ThenByDescending(e => LastDay(e) - e.StartLocal.Date)
			.ThenBy(e => e.StartLocal)
			.ToList();
		foreach (IEvent ev in sorted)
			orders[ev] = Enumerable.Repeat(-1, visibleWeeks).ToArray();

		for (int week = 0; week < visibleWeeks; week++)
		{
			DateTime weekStart = monthStartDate.Date.AddDays(7 * week);
			DateTime weekEnd = weekStart.AddDays(6);
			// For each day of the week, the rows taken.
			var taken = new List<HashSet<int>>();
			for (int d = 0; d < 7; d++)
				taken.Add(new HashSet<int>());
			foreach (IEvent ev in sorted)
			{
				DateTime first = ev.StartLocal.Date;
				DateTime last = LastDay(ev);
				if (last < weekStart || first > weekEnd)
					continue;
				int fromDay = Math.Max(0, (first - weekStart).Days);
				int toDay = Math.Min(6, (last - weekStart).Days);
				int row = 0;
				while (Enumerable.Range(fromDay, toDay - fromDay + 1).Any(d => taken[d].Contains(row)))
					row++;
				for (int d = fromDay; d <= toDay; d++)
					taken[d].Add(row);
				orders[ev][week] = row;
			}
		}
	}

	private static DateTime LastDay(IEvent ev) => ev.EndLocal > ev.StartLocal ? ev.EndLocal.AddTicks(-1).Date : ev.StartLocal.Date;
}
