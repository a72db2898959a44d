using System.Net.Http;
using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>Avatars of Gravatar: the picture registered for the MD5 hash of the address (none when Gravatar has none).</summary>
public class GravatarProvider : IAvatarProvider
{
	private readonly IImageHandler imageHandler;
	private readonly HttpClient httpClient;
	private readonly int avatarSize;
	private readonly int maxAvatarSize;
	private readonly TextWriter? logger;

	public GravatarProvider(IImageHandler imageHandler, HttpClient httpClient, int avatarSize, int maxAvatarSize, TextWriter? logger)
	{
		this.imageHandler = imageHandler;
		this.httpClient = httpClient;
		this.avatarSize = avatarSize;
		this.maxAvatarSize = maxAvatarSize;
		this.logger = logger;
	}

	public async Task<ScatteredMemoryStream?> TryFindAvatarAsync(string email, CancellationToken cancellationToken)
	{
		string hash = Utils.HashMD5(email.Trim().ToLowerInvariant(), true);
		// d=404: no default picture, an address without a Gravatar gets "not found".
		var address = new Uri($"https://www.gravatar.com/avatar/{hash}?s={maxAvatarSize}&d=404");
		var download = await AvatarHttp.TryDownloadAsync(httpClient, address, logger, cancellationToken).ConfigureAwait(false);
		if (download == null)
			return null;

		var content = download.Value.Content;
		if (!imageHandler.TryTranscodeAvatarAsPngOfOptimalSize(content, avatarSize, maxAvatarSize, email, out _))
		{
			content.Dispose();
			return null;
		}
		content.Position = 0;
		return content;
	}
}
