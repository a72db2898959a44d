namespace MailClient.UI.Forms;

/// <summary>
/// The number of errors (of background operations) changed.
/// </summary>
public class ErrorsChangedEventArgs : EventArgs
{
	public ErrorsChangedEventArgs(int newCount)
	{
		NewCount = newCount;
	}

	public int NewCount { get; }
}
