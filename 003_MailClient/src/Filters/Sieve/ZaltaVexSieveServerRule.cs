using MailClient.Accounts;

namespace MailClient.Filters.Sieve;

/// <summary>A Sieve rule of an account's server, or one written for it, run against the account's messages.</summary>
public class ZaltaVexSieveServerRule : ISieveRule
{
	public ZaltaVexSieveServerRule(IAccount account, string sieveCode)
	{
		Account = account;
		SieveCode = sieveCode;
	}

	public IAccount Account { get; }

	public string SieveCode { get; }
}
