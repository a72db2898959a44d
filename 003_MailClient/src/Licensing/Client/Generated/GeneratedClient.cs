using Microsoft.Kiota.Abstractions;

namespace MailClient.Licensing.Client.Generated;

/// <summary>The root of the client of the licensing web API (its request builders hang off it).</summary>
public class GeneratedClient : BaseRequestBuilder
{
	public GeneratedClient(IRequestAdapter requestAdapter)
		: base(requestAdapter, "{+baseurl}", new Dictionary<string, object>())
	{
	}
}
