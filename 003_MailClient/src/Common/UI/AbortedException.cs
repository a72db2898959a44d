namespace MailClient.Common.UI;

/// <summary>
/// The user aborted the operation.
/// </summary>
public class AbortedException : Exception
{
	public AbortedException()
	{
	}

	public AbortedException(string message)
		: base(message)
	{
	}

	public AbortedException(string message, Exception innerException)
		: base(message, innerException)
	{
	}
}
