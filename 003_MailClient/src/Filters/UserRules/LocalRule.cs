using MailClient.Filters.Sieve;
using MailClient.UI.Forms;

namespace MailClient.Filters.UserRules;

/// <summary>
/// A rule kept on this computer: a Sieve script with its name, order, when it runs (invocation),
/// which accounts it applies to (scope) and the rule editor's own form of it (Serialized).
/// </summary>
public sealed class LocalRule : IRule, ISieveRule
{
	public LocalRule(ulong id, string name, bool active, RuleInvocation invocation, string sieveCode, RuleScope scope, string? scopeData, RuleType type, string? serialized, int version, int order)
	{
		Id = id;
		Name = name;
		Active = active;
		Invocation = invocation;
		SieveCode = sieveCode;
		Scope = scope;
		ScopeData = scopeData;
		Type = type;
		Serialized = serialized;
		Version = version;
		Order = order;
	}

	public ulong Id { get; }

	public string Name { get; set; }

	public bool Active { get; set; }

	public RuleInvocation Invocation { get; set; }

	public string SieveCode { get; set; }

	public RuleScope Scope { get; set; }

	/// <summary>For a rule of one account, the account's id.</summary>
	public string? ScopeData { get; set; }

	/// <summary>The account the rule applies to, or null when it applies to all.</summary>
	public string? AccountId => Scope == RuleScope.Account ? ScopeData : null;

	public RuleType Type { get; set; }

	/// <summary>The rule as the rule editor keeps it.</summary>
	public string? Serialized { get; set; }

	/// <summary>The version of the Sieve code the rule editor wrote.</summary>
	public int Version { get; set; }

	/// <summary>The place of the rule among the rules (rules run in this order).</summary>
	public int Order { get; internal set; }
}
