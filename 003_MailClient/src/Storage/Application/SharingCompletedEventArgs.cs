using MailClient.Accounts;

namespace MailClient.Storage.Application;

/// <summary>How an operation on a folder-sharing invitation ended, and the error when it failed.</summary>
public class SharingCompletedEventArgs : EventArgs
{
	public SharingCompletedEventArgs(CompletionStatus completionStatus, Exception? exception = null)
	{
		CompletionStatus = completionStatus;
		Exception = exception;
	}

	public CompletionStatus CompletionStatus { get; }

	public Exception? Exception { get; }
}
