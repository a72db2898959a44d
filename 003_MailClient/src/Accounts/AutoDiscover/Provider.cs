using System.Threading;
using System.Threading.Tasks;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>A source of account settings that autodiscovery asks, one after the other.</summary>
public abstract class Provider
{
	/// <summary>
	/// Looks up the settings for the address of the request. A source that knows nothing of the
	/// address returns <see cref="AutoDiscoverResult.NotFound"/>.
	/// </summary>
	public abstract Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken);

	public override string ToString() => GetType().Name;
}
