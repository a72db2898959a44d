namespace MailClient.Protocols.AI;

/// <summary>The AI service refused a request: why, and (when credits ran out) when they are topped up.</summary>
public class AIException : Exception
{
	public AIException(AIError error, DateTime? creditRefreshDate = null, string? message = null, Exception? innerException = null)
		: base(message ?? error.ToString(), innerException)
	{
		AIError = error;
		CreditRefreshDate = creditRefreshDate;
	}

	public AIError AIError { get; }

	/// <summary>When the subscription's credits are renewed, if the service said so.</summary>
	public DateTime? CreditRefreshDate { get; }
}
