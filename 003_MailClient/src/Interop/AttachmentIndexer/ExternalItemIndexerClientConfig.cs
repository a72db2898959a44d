namespace MailClient.Interop.AttachmentIndexer;

/// <summary>
/// How the client of an attachment indexer in its own process is set up: the program's arguments
/// (passed on to it), the profile, whether it runs in its own process, at low priority, where it
/// logs (null: nowhere) and how long it pauses between items.
/// </summary>
public class ExternalItemIndexerClientConfig
{
	/// <summary>An indexer in its own process, started with the program's arguments.</summary>
	public ExternalItemIndexerClientConfig(IList<string> arguments, string databaseLocation, bool lowPriority, string? logPath, int pauseMilliseconds)
		: this(databaseLocation, true, lowPriority, logPath, pauseMilliseconds)
	{
		Arguments = arguments.ToList();
	}

	public ExternalItemIndexerClientConfig(string databaseLocation, bool useExternalProcess, bool lowPriority, string? logPath, int pauseMilliseconds)
	{
		DatabaseLocation = databaseLocation;
		UseExternalProcess = useExternalProcess;
		LowPriority = lowPriority;
		LogPath = logPath;
		PauseMilliseconds = pauseMilliseconds;
	}

	public IReadOnlyList<string> Arguments { get; } = Array.Empty<string>();

	public string DatabaseLocation { get; }

	public bool UseExternalProcess { get; }

	public bool LowPriority { get; }

	public string? LogPath { get; }

	public int PauseMilliseconds { get; }
}
