using MailClient.UI.Forms;

namespace MailClient.Accounts.Rules;

/// <summary>An account whose server keeps message rules (filters) of its own.</summary>
public interface IServerRulesAccount : IAccount
{
	bool SupportsServerRules { get; }

	/// <summary>Whether a rule can be turned off without deleting it.</summary>
	bool SupportsRuleDisable { get; }

	event EventHandler<RuleEventArgs>? RuleAdded;

	event EventHandler<RuleEventArgs>? RuleChanged;

	event EventHandler<RuleEventArgs>? RuleRemoved;
}
