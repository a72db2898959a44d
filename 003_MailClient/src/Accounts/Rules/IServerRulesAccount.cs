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

	/// <summary>Whether the server keeps the rules in an order that can be changed.</summary>
	bool SupportsRuleMove { get; }

	/// <summary>
	/// Asks the server for its rules; <paramref name="completed"/> gets how the call ended and the
	/// rules (none when it failed), possibly on another thread.
	/// </summary>
	void GetRulesAsync(Action<RuleOperationCompletedEventArgs, IEnumerable<IRule>> completed, CancellationToken? cancellationToken = null);

	/// <summary>Saves the rule on the server (adds it when the server does not have it yet).</summary>
	RuleOperationCompletedEventArgs SetRule(IRule rule, CancellationToken cancellationToken);

	/// <summary>
	/// Deletes the rule on the server; <paramref name="completed"/> gets how the call ended and
	/// whether the rule was deleted.
	/// </summary>
	void DeleteRuleAsync(IRule rule, Action<RuleOperationCompletedEventArgs, bool> completed, CancellationToken cancellationToken);

	/// <summary>
	/// Moves the rule one place up (<paramref name="up"/>) or down in the server's order;
	/// <paramref name="completed"/> gets how the call ended and what became of the move.
	/// </summary>
	void MovePriorityAsync(IRule rule, bool up, Action<RuleOperationCompletedEventArgs, RuleMoveResult> completed, CancellationToken cancellationToken);
}
