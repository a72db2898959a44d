using MailClient.Accounts;

namespace MailClient.Storage.Application;

/// <summary>
/// A view provider that tells which accounts its items come from.
/// </summary>
public interface IViewProviderWithAccounts
{
	IEnumerable<IAccountWithFolder> Accounts { get; }
}
