namespace MailClient.Schedule.Recurrence;

/// <summary>A span of time from <see cref="Start"/> to <see cref="End"/>.</summary>
public sealed class TimeInterval : IEquatable<TimeInterval>
{
	public TimeInterval(DateTime start, DateTime end)
	{
		Start = start;
		End = end;
	}

	public DateTime Start { get; }

	public DateTime End { get; }

	public TimeSpan Duration => End - Start;

	/// <summary>Whether the interval and [start, end) share any time.</summary>
	public bool Overlaps(DateTime start, DateTime end) => start < End && end > Start || start == Start;

	public bool Equals(TimeInterval? other) => other is not null && Start == other.Start && End == other.End;

	public override bool Equals(object? obj) => Equals(obj as TimeInterval);

	public override int GetHashCode() => Start.GetHashCode() ^ End.GetHashCode();

	public override string ToString() => $"{Start:s} - {End:s}";
}
