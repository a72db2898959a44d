using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;

namespace MailClient.Protocols;

/// <summary>What the account set-up (autodiscovery, import) asks of the program.</summary>
public interface IAppInteractionController : IInteractionController, IAutoDiscoverInteractionController
{
}
