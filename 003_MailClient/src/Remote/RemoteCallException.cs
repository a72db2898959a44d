namespace MailClient.Remote;

/// <summary>A call to the product's web API that failed: no answer, an error status or an answer that could not be read.</summary>
public class RemoteCallException : Exception
{
	public RemoteCallException(string message, Exception? innerException = null)
		: base(message, innerException)
	{
	}
}
