namespace MailClient.Common.UI.Controls.ControlDataGrid.Events;

/// <summary>
/// Follows a horizontal swipe over a row (horizontal wheel or trackpad scrolling): sums the
/// movements over the same row and tells when they passed the distance that starts the swipe and
/// the one that performs it. A pause or another row starts over.
/// </summary>
public class RowSwipeTracker
{
	private readonly int startDistance;
	private readonly int performDistance;
	private readonly TimeSpan pause;
	private int row = -1;
	private int total;
	private DateTime last;

	public RowSwipeTracker(int startDistance, int performDistance, TimeSpan pause)
	{
		this.startDistance = startDistance;
		this.performDistance = performDistance;
		this.pause = pause;
	}

	/// <summary>
	/// Whether the swipe of the current row has started (and not yet been performed or ended).
	/// </summary>
	public bool Started { get; private set; }

	/// <summary>
	/// The row being swiped, or -1.
	/// </summary>
	public int Row => row;

	/// <summary>
	/// Total movement so far; negative to the left.
	/// </summary>
	public int Distance => total;

	/// <summary>
	/// Adds a movement over the row. Returns 1 when the swipe starts now, 2 when it is to be
	/// performed now, 0 otherwise.
	/// </summary>
	public int Add(int rowIndex, int delta)
	{
		var now = DateTime.UtcNow;
		if (rowIndex != row || now - last > pause || (total != 0 && Math.Sign(delta) != Math.Sign(total) && !Started))
			Reset(rowIndex);
		last = now;
		total += delta;
		if (!Started && Math.Abs(total) >= startDistance)
		{
			Started = true;
			return 1;
		}
		if (Started && Math.Abs(total) >= performDistance)
		{
			Started = false;
			total = 0;
			row = -1;
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// Ends the swipe without performing it.
	/// </summary>
	public void Reset(int rowIndex = -1)
	{
		row = rowIndex;
		total = 0;
		Started = false;
	}
}
