using MailClient.Accounts;

namespace MailClient.Storage.Synchronization;

/// <summary>
/// How prefetching mails ended, and the error when it failed.
/// </summary>
public class PrefetchCompletedEventArgs : EventArgs
{
	public PrefetchCompletedEventArgs(CompletionStatus completionStatus, Exception? exception)
	{
		CompletionStatus = completionStatus;
		Exception = exception;
	}

	public CompletionStatus CompletionStatus { get; }

	public Exception? Exception { get; }
}
