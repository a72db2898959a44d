using System.Net;
using System.Net.Http;
using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>Downloads of the avatar providers.</summary>
internal static class AvatarHttp
{
	/// <summary>The body at the address when the server answers it with success (and its media type); null otherwise.</summary>
	public static async Task<(ScatteredMemoryStream Content, string? MediaType)?> TryDownloadAsync(HttpClient client, Uri address, TextWriter? logger, CancellationToken cancellationToken)
	{
		try
		{
			using var response = await client.GetAsync(address, cancellationToken).ConfigureAwait(false);
			if (!response.IsSuccessStatusCode)
				return null;
			var content = new ScatteredMemoryStream();
			await response.Content.CopyToAsync(content).ConfigureAwait(false);
			content.Position = 0;
			return (content, response.Content.Headers.ContentType?.MediaType);
		}
		catch (Exception ex) when (ex is HttpRequestException || ex is WebException || ex is IOException || (ex is TaskCanceledException && !cancellationToken.IsCancellationRequested))
		{
			logger?.WriteLine($"Avatar: download of {address} failed: {ex.Message}");
			return null;
		}
	}

	/// <summary>The domain of the address (after the last '@'); null when there is none.</summary>
	public static string? DomainOf(string email)
	{
		int at = email.LastIndexOf('@');
		return at < 0 || at == email.Length - 1 ? null : email.Substring(at + 1).Trim().ToLowerInvariant();
	}
}
