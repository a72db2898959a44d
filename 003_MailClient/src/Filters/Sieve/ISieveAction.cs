namespace MailClient.Filters.Sieve;

/// <summary>What a Sieve rule asks to be done with a message (file it, flag it, redirect it...).</summary>
public interface ISieveAction
{
	/// <summary>The Sieve command the action comes from (fileinto, keep, discard...).</summary>
	string Command { get; }
}
