namespace MailClient.Accounts.Rules;

/// <summary>
/// How a call to the server's rules (listing, saving, deleting or moving a rule) ended, and the
/// error when it failed.
/// </summary>
public class RuleOperationCompletedEventArgs : EventArgs
{
	public RuleOperationCompletedEventArgs(CompletionStatus completionStatus, Exception? exception = null)
	{
		CompletionStatus = completionStatus;
		Exception = exception;
	}

	public CompletionStatus CompletionStatus { get; }

	public Exception? Exception { get; }
}
