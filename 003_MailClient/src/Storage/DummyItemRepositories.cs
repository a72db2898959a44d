using MailClient.Accounts;

namespace MailClient.Storage;

/// <summary>
/// The stores of an account whose items are not kept in the local data store: callers that look up
/// stored data (conversations and the like) skip an account that hands out these.
/// </summary>
public class DummyItemRepositories : ItemRepositories
{
	public DummyItemRepositories(IAccountWithFolder account) : base(account)
	{
	}
}
