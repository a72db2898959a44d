namespace MailClient.Commands;

/// <summary>Where the synchronization queues come from (the program sets the factory at startup).</summary>
public static class SynchronizationQueueSource
{
	public static ISynchronizationQueueFactory? Factory { get; set; }
}
