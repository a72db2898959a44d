using MailClient.UI.Forms;

namespace MailClient.Filters.UserRules;

/// <summary>What running one Sieve rule on a message came to (see <see cref="RuleManager.ExecuteSieveRule"/>).</summary>
public class SieveRuleResult
{
	/// <summary>What is still to be done with the message: <see cref="MailAction.Delete"/> when the rule discarded it.</summary>
	public MailAction Action { get; set; } = MailAction.None;

	/// <summary>The error that stopped the rule, if any.</summary>
	public Exception? Exception { get; set; }

	/// <summary>True when the rule ran a stop, so no later rule is to run on the message.</summary>
	public bool TerminateProcessing { get; set; }
}
