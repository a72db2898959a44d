namespace MailClient.UI.Forms;

/// <summary>
/// The number of errors (of background operations) changed.
/// </summary>
public class ErrorsChangedEventArgs : EventArgs
{
	/// <summary>The errors changed without the counts (the handlers read the errors again).</summary>
	public ErrorsChangedEventArgs()
		: this(-1, -1)
	{
	}

	public ErrorsChangedEventArgs(int newCount)
		: this(-1, newCount)
	{
	}

	public ErrorsChangedEventArgs(int oldCount, int newCount)
	{
		OldCount = oldCount;
		NewCount = newCount;
	}

	/// <summary>The number of errors before the change; -1 when the sender did not say.</summary>
	public int OldCount { get; }

	/// <summary>The number of errors now; -1 when the sender did not say.</summary>
	public int NewCount { get; }
}
