using Microsoft.Kiota.Abstractions;

namespace MailClient.Licensing.Client.Generated;

/// <summary>The root of the client of the licensing web API (its request builders hang off it).</summary>
public class GeneratedClient : BaseRequestBuilder
{
	public GeneratedClient(IRequestAdapter requestAdapter)
		: base(requestAdapter, "{+baseurl}", new Dictionary<string, object>())
	{
	}

	/// <summary>The adapter that sends the requests (its BaseUrl is the API's address).</summary>
	public IRequestAdapter Adapter => RequestAdapter;

	/// <summary>A request to the API's resource at the relative path (below the base address).</summary>
	public RequestInformation CreateRequest(Method method, string relativePath)
	{
		return new RequestInformation(method, UrlTemplate + "/" + relativePath.TrimStart('/'), new Dictionary<string, object>(PathParameters));
	}
}
