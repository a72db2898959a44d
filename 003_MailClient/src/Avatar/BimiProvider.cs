using System.Net.Http;
using System.Text.Json;
using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>
/// Avatars of BIMI (Brand Indicators for Message Identification): the SVG logo that the domain of the address
/// publishes in its DNS record default._bimi.&lt;domain&gt; ("v=BIMI1; l=https://...svg"), drawn as PNG. The record
/// is read over DNS over HTTPS (the JSON interface of a public resolver).
/// </summary>
public class BimiProvider : IAvatarProvider
{
	private const string DnsOverHttpsResolver = "https://dns.google/resolve";

	private readonly IPlatformSvgRenderer svgRenderer;
	private readonly HttpClient httpClient;
	private readonly int avatarSize;
	private readonly int maxAvatarSize;
	private readonly TextWriter? logger;

	public BimiProvider(IPlatformSvgRenderer svgRenderer, HttpClient httpClient, int avatarSize, int maxAvatarSize, TextWriter? logger)
	{
		this.svgRenderer = svgRenderer;
		this.httpClient = httpClient;
		this.avatarSize = avatarSize;
		this.maxAvatarSize = maxAvatarSize;
		this.logger = logger;
	}

	public async Task<ScatteredMemoryStream?> TryFindAvatarAsync(string email, CancellationToken cancellationToken)
	{
		var domain = AvatarHttp.DomainOf(email);
		if (domain == null)
			return null;

		var logo = await FindLogoAddressAsync(domain, cancellationToken).ConfigureAwait(false);
		if (logo == null)
			return null;

		var download = await AvatarHttp.TryDownloadAsync(httpClient, logo, logger, cancellationToken).ConfigureAwait(false);
		if (download == null)
			return null;

		var content = download.Value.Content;
		if (!svgRenderer.TrySaveAsPng(content, Math.Min(avatarSize, maxAvatarSize), 0))
		{
			content.Dispose();
			return null;
		}
		content.Position = 0;
		return content;
	}

	/// <summary>The https address of the logo in the domain's BIMI record; null when it has none.</summary>
	private async Task<Uri?> FindLogoAddressAsync(string domain, CancellationToken cancellationToken)
	{
		var query = new Uri(DnsOverHttpsResolver + "?type=TXT&name=" + Uri.EscapeDataString("default._bimi." + domain));
		var answer = await AvatarHttp.TryDownloadAsync(httpClient, query, logger, cancellationToken).ConfigureAwait(false);
		if (answer == null)
			return null;

		try
		{
			using var content = answer.Value.Content;
			using var document = JsonDocument.Parse(content);
			if (!document.RootElement.TryGetProperty("Answer", out var records) || records.ValueKind != JsonValueKind.Array)
				return null;

			foreach (var record in records.EnumerateArray())
			{
				if (!record.TryGetProperty("data", out var data) || data.ValueKind != JsonValueKind.String)
					continue;
				// A TXT record may come in quoted pieces: "v=BIMI1; " "l=https://...".
				string text = (data.GetString() ?? string.Empty).Replace("\" \"", string.Empty).Trim('"');
				if (!text.StartsWith("v=BIMI1", StringComparison.OrdinalIgnoreCase))
					continue;
				foreach (var tag in text.Split(';'))
				{
					var pair = tag.Trim();
					if (pair.StartsWith("l=", StringComparison.OrdinalIgnoreCase)
						&& Uri.TryCreate(pair.Substring(2).Trim(), UriKind.Absolute, out var logo)
						&& logo.Scheme == Uri.UriSchemeHttps)
						return logo;
				}
			}
			return null;
		}
		catch (JsonException)
		{
			return null;
		}
	}
}
