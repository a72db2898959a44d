namespace MailClient.UI.Forms;

/// <summary>
/// A mail rule as the rule manager lists it: a rule kept on this computer or one kept on a mail
/// server. It has a name, can be switched off, runs at a given moment (invocation) and applies to
/// one account or to all (scope).
/// </summary>
public interface IRule
{
	/// <summary>The rule's identity within its store (the computer's rules or the server's).</summary>
	ulong Id { get; }

	string Name { get; set; }

	/// <summary>False while the rule is switched off.</summary>
	bool Active { get; set; }

	/// <summary>When the rule runs.</summary>
	RuleInvocation Invocation { get; }

	/// <summary>Which messages the rule applies to: one account's or all.</summary>
	RuleScope Scope { get; }

	/// <summary>The account the rule applies to, or null when it applies to all.</summary>
	string? AccountId { get; }
}
