using MailClient.UI.Forms;

namespace MailClient.Filters.Sieve;

/// <summary>
/// A rule as it is sent to a server that keeps Sieve rules: its name, state and script, bound
/// to the account of the server. An id of 0 makes the server add it as a new rule.
/// </summary>
public class SieveServerRule : IRule, ISieveRule
{
	public SieveServerRule(ulong id, string name, bool active, RuleInvocation invocation, string? accountId, string sieveCode)
	{
		Id = id;
		Name = name;
		Active = active;
		Invocation = invocation;
		AccountId = accountId;
		SieveCode = sieveCode;
	}

	public ulong Id { get; }

	public string Name { get; set; }

	public bool Active { get; set; }

	public RuleInvocation Invocation { get; }

	public RuleScope Scope => RuleScope.Account;

	public string? AccountId { get; }

	public string SieveCode { get; }
}
