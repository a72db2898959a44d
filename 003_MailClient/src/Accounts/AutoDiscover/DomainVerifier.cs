using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace MailClient.Accounts.AutoDiscover;

/// <summary>
/// Asked first: when the domain of the address has no name in the DNS, no source can find it and
/// the lookup ends at once.
/// </summary>
public class DomainVerifier : Provider
{
	public override async Task<AutoDiscoverResult> TryCreateAccountAsync(AutoDiscoverRequest request, Action<AutoDiscoverProgress> progress, IAutoDiscoverInteractionController interactionController, CancellationToken cancellationToken)
	{
		string domain = request.Domain;
		progress(new AutoDiscoverProgress(this, domain, domain));
		foreach (string host in new[] { domain, "mail." + domain })
		{
			cancellationToken.ThrowIfCancellationRequested();
			try
			{
				await Dns.GetHostAddressesAsync(host).ConfigureAwait(false);
				return AutoDiscoverResult.NotFound;
			}
			catch (SocketException ex) when (ex.SocketErrorCode == SocketError.HostNotFound || ex.SocketErrorCode == SocketError.NoData)
			{
				// Try the next name.
			}
		}
		return new AutoDiscoverResult(AutoDiscoverStatus.NotFound, note: domain) { StopsLoop = true };
	}
}
