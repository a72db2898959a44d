using MailClient.Accounts;

namespace MailClient.Commands;

/// <summary>How an operation that was started ended (e.g. the sending of a chat message), with the error when it failed.</summary>
public class CompletionEventArgs : EventArgs
{
	public CompletionEventArgs(CompletionStatus status, Exception? error = null)
	{
		Status = status;
		Error = error;
	}

	public CompletionStatus Status { get; }

	/// <summary>Why the operation failed; null when it did not or no reason is known.</summary>
	public Exception? Error { get; }
}
