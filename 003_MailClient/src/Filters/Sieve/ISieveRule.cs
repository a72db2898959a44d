namespace MailClient.Filters.Sieve;

/// <summary>A rule written as a Sieve script.</summary>
public interface ISieveRule
{
	/// <summary>The rule's Sieve script.</summary>
	string SieveCode { get; }
}
