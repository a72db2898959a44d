namespace MailClient.Filters.Sieve;

/// <summary>Sends the message on to another address (Sieve redirect); with Copy it is kept too.</summary>
public sealed class RedirectAction : ISieveAction
{
	public RedirectAction(string address, bool copy)
	{
		Address = address;
		Copy = copy;
	}

	public string Command => "redirect";

	public string Address { get; }

	public bool Copy { get; }
}
