namespace MailClient.UI.Forms;

/// <summary>
/// How a rule compares an address with the ones it was given, as Sieve's match types do
/// (":is", ":contains", ":matches" with wildcards).
/// </summary>
public enum MatchType
{
	Is,
	Contains,
	Matches,
}
