namespace MailClient.UI;

/// <summary>
/// The progress of the long operation that runs now: the work reports how far it got, and the
/// progress dialog shows it.
/// </summary>
public class LongOperationManager
{
	private int progress;

	/// <summary>How far the operation got (in the units the work counts in).</summary>
	public int Progress => Volatile.Read(ref progress);

	/// <summary>Raised (on the thread of the work) when the progress moved on.</summary>
	public event EventHandler? ProgressChanged;

	/// <summary>
	/// Moves the progress on to the value the work reached; a value below the current one is
	/// ignored, so progress never goes back.
	/// </summary>
	public void IncrementProgress(int value)
	{
		int current;
		do
		{
			current = Volatile.Read(ref progress);
			if (value <= current)
			{
				return;
			}
		}
		while (Interlocked.CompareExchange(ref progress, value, current) != current);
		ProgressChanged?.Invoke(this, EventArgs.Empty);
	}

	/// <summary>Starts counting again for the next operation.</summary>
	public void Reset() => Interlocked.Exchange(ref progress, 0);
}
