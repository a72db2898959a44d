using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using MailClient.Accounts.AutoDiscover;

namespace MailClient;

/// <summary>
/// The redirect method of autodiscover: http://autodiscover.domain/autodiscover/autodiscover.xml
/// is asked without a sign-in, and the secure address it redirects to is then asked for the
/// settings.
/// </summary>
public class XmlProviderAutodiscoverHost : XmlProviderAutodiscover
{
	/// <summary>This method asks no directory.</summary>
	protected override IEnumerable<Uri> GetScpUris(string domainName, string ldapPath, int maxHops)
	{
		yield break;
	}

	protected override async Task<IEnumerable<Uri>> GetCandidateUrisAsync(string domain, CancellationToken cancellationToken)
	{
		using var handler = new HttpClientHandler { AllowAutoRedirect = false };
		using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) };
		try
		{
			using HttpResponseMessage response = await client.GetAsync($"http://autodiscover.{domain}/autodiscover/autodiscover.xml", cancellationToken).ConfigureAwait(false);
			Uri? location = response.Headers.Location;
			// Only a redirect to a secure address is followed: the sign-in is sent there.
			if ((response.StatusCode == HttpStatusCode.Redirect || response.StatusCode == HttpStatusCode.MovedPermanently || (int)response.StatusCode == 307 || (int)response.StatusCode == 308)
				&& location != null && location.IsAbsoluteUri && location.Scheme == Uri.UriSchemeHttps)
			{
				return new[] { location };
			}
		}
		catch (HttpRequestException)
		{
			// No autodiscover host: nothing to ask.
		}
		catch (TaskCanceledException) when (!cancellationToken.IsCancellationRequested)
		{
			// Timed out: nothing to ask.
		}
		return Array.Empty<Uri>();
	}
}
