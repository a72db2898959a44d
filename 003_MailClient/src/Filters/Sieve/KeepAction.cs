namespace MailClient.Filters.Sieve;

/// <summary>Leaves the message where it was delivered (Sieve keep, also the implicit keep).</summary>
public sealed class KeepAction : ISieveAction
{
	public string Command => "keep";
}
