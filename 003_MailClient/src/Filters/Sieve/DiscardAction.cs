namespace MailClient.Filters.Sieve;

/// <summary>Throws the message away (Sieve discard); a reject also ends here, with its reason.</summary>
public sealed class DiscardAction : ISieveAction
{
	public DiscardAction(string command = "discard", string? reason = null)
	{
		Command = command;
		Reason = reason;
	}

	public string Command { get; }

	public string? Reason { get; }
}
