using System.IO;
using System.Text;
using System.Text.Json;
using MailClient.Licensing.Client.Generated;
using Microsoft.Kiota.Abstractions;

namespace MailClient.Remote;

/// <summary>The product's web API (licences, AI credits and the like), through its generated client.</summary>
public class RestApiClient
{
	/// <summary>The base address of the web API: the product's site (MAILCLIENT_WEBSITE, this machine by default).</summary>
	public static string BASE_URL => BrandingUtils.WebSite + "api/";

	private readonly GeneratedClient client;

	public RestApiClient(GeneratedClient client)
	{
		this.client = client;
	}

	/// <summary>
	/// Posts the fields as a JSON object to the API's resource at the path and returns the JSON the service answered.
	/// Any failure (no connection, an error status, an answer that is not JSON) throws RemoteCallException.
	/// </summary>
	public JsonElement Post(string relativePath, IDictionary<string, string?> fields)
	{
		var request = client.CreateRequest(Method.POST, relativePath);
		request.Headers.Add("Accept", "application/json");
		request.SetStreamContent(new MemoryStream(JsonSerializer.SerializeToUtf8Bytes(fields)), "application/json");
		var text = Send(request, relativePath);
		try
		{
			using var document = JsonDocument.Parse(text);
			return document.RootElement.Clone();
		}
		catch (JsonException ex)
		{
			throw new RemoteCallException($"The answer of '{relativePath}' is not valid JSON.", ex);
		}
	}

	/// <summary>The text served at the (absolute) address; a failure throws RemoteCallException.</summary>
	public string GetText(string url)
	{
		var request = new RequestInformation { HttpMethod = Method.GET, URI = new Uri(url) };
		return Send(request, url);
	}

	private string Send(RequestInformation request, string what)
	{
		try
		{
			using var stream = client.Adapter.SendPrimitiveAsync<Stream>(request).GetAwaiter().GetResult();
			if (stream == null)
				return string.Empty;
			using var reader = new StreamReader(stream, Encoding.UTF8);
			return reader.ReadToEnd();
		}
		catch (RemoteCallException)
		{
			throw;
		}
		catch (Exception ex)
		{
			throw new RemoteCallException($"The call to '{what}' failed: {ex.Message}", ex);
		}
	}
}
