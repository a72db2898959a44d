namespace MailClient.Storage.Application;

/// <summary>
/// An operation on stored items failed; the cause is kept as the inner exception.
/// </summary>
public class OperationException : Exception
{
	public OperationException()
	{
	}

	public OperationException(string message)
		: base(message)
	{
	}

	public OperationException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
