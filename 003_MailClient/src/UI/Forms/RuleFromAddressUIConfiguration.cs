namespace MailClient.UI.Forms;

/// <summary>
/// How the address picker of a rule is set up: which kinds of matching it offers (none: plain
/// addresses only).
/// </summary>
public class RuleFromAddressUIConfiguration
{
	public MatchType[] AllowedMatchType { get; set; } = Array.Empty<MatchType>();
}
