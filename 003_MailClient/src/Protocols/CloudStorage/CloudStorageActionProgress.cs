namespace MailClient.Protocols.CloudStorage;

/// <summary>The progress of a cloud storage action (an upload): set by the provider, reported to whoever listens.</summary>
public class CloudStorageActionProgress
{
	private decimal percentCompleted;

	/// <summary>How far the action got (0 to 100); setting it reports the progress.</summary>
	public decimal PercentCompleted
	{
		get => percentCompleted;
		set
		{
			percentCompleted = Math.Max(0m, Math.Min(100m, value));
			OnProgressUpdated?.Invoke(this, new CloudStorageActionProgressEventArgs((byte)Math.Round(percentCompleted)));
		}
	}

	public event EventHandler<CloudStorageActionProgressEventArgs>? OnProgressUpdated;
}
