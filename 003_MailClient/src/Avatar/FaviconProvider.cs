/*
 * Finds an avatar for an address by fetching the home page of its domain over https, collecting
 * icon addresses from its link tags and trying each in turn until one converts.
 * FindIconAddressesAsync builds the ordered candidate list, and TryIconAsync downloads one
 * candidate and rewrites it as PNG inside the downloaded stream. The first candidate that converts
 * is returned rewound, and later ones are never fetched. A failed home page download still leaves
 * /favicon.ico to try.
 */
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MailClient.Streams;

namespace MailClient.Avatar;

/// <summary>
/// Avatars from the web site of the address's domain: the icon its home page names (apple-touch-icon first, as it
/// is the largest, then icon), else /favicon.ico. An icon smaller than the minimum size is not taken.
/// </summary>
public class FaviconProvider : IAvatarProvider
{
	/// <summary>
	/// Matches whole link tags case-insensitively; Attribute then picks rel and href out of each
	/// match.
	/// </summary>
	private static readonly Regex LinkTag = new(@"<link\b[^>]*>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
	/// <summary>
	/// Group 1 is the name, and the value comes double-quoted (group 2), single-quoted (group 3) or
	/// bare up to whitespace or '&gt;' (group 4).
	/// </summary>
	private static readonly Regex Attribute = new(@"\b(rel|href)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

	private readonly IImageHandler imageHandler;
	private readonly IPlatformSvgRenderer svgRenderer;
	private readonly HttpClient httpClient;
	private readonly int avatarSize;
	/// <summary>
	/// Applies only to non-SVG icons; SVG logos are drawn at a fixed width instead.
	/// </summary>
	private readonly int minAvatarSize;
	private readonly int maxAvatarSize;
	private readonly TextWriter? logger;

	public FaviconProvider(IImageHandler imageHandler, IPlatformSvgRenderer svgRenderer, HttpClient httpClient, int avatarSize, int minAvatarSize, int maxAvatarSize, TextWriter? logger)
	{
		this.imageHandler = imageHandler;
		this.svgRenderer = svgRenderer;
		this.httpClient = httpClient;
		this.avatarSize = avatarSize;
		this.minAvatarSize = minAvatarSize;
		this.maxAvatarSize = maxAvatarSize;
		this.logger = logger;
	}

	public async Task<ScatteredMemoryStream?> TryFindAvatarAsync(string email, CancellationToken cancellationToken)
	{
		var domain = AvatarHttp.DomainOf(email);
		if (domain == null)
			return null;

		// Only https is tried for the home page, and relative hrefs resolve against this root
		// address.
		var site = new Uri("https://" + domain + "/");
		foreach (var icon in await FindIconAddressesAsync(site, cancellationToken).ConfigureAwait(false))
		{
			var result = await TryIconAsync(icon, email, cancellationToken).ConfigureAwait(false);
			if (result != null)
				return result;
		}
		return null;
	}

	/// <summary>The icons the home page names, best first, and /favicon.ico last.</summary>
	private async Task<List<Uri>> FindIconAddressesAsync(Uri site, CancellationToken cancellationToken)
	{
		var touchIcons = new List<Uri>();
		var icons = new List<Uri>();
		// When this download fails, both lists stay empty and only /favicon.ico remains to try.
		var page = await AvatarHttp.TryDownloadAsync(httpClient, site, logger, cancellationToken).ConfigureAwait(false);
		if (page != null)
		{
			string html;
			using (var content = page.Value.Content)
			using (var reader = new StreamReader(content, Encoding.UTF8))
				html = reader.ReadToEnd();

			foreach (Match link in LinkTag.Matches(html))
			{
				string? rel = null, href = null;
				foreach (Match attribute in Attribute.Matches(link.Value))
				{
					// The value is taken from whichever quoting group matched; group 4 is used
					// when neither quoted form matched.
					string value = attribute.Groups[2].Success ? attribute.Groups[2].Value : attribute.Groups[3].Success ? attribute.Groups[3].Value : attribute.Groups[4].Value;
					// The regex captures only rel and href, so any other name here is href; a
					// repeated attribute keeps its last value.
					if (attribute.Groups[1].Value.Equals("rel", StringComparison.OrdinalIgnoreCase))
						rel = value.ToLowerInvariant();
					else
						href = System.Net.WebUtility.HtmlDecode(value);
				}
				// Uri.TryCreate with a base resolves relative hrefs, so "/icons/a.png" becomes
				// that path on the site's domain.
				if (rel == null || string.IsNullOrWhiteSpace(href) || !Uri.TryCreate(site, href, out var address))
					continue;
				// rel is split on single spaces, so "shortcut icon" counts as icon.
				var rels = rel.Split(' ');
				if (rels.Contains("apple-touch-icon") || rels.Contains("apple-touch-icon-precomposed"))
					touchIcons.Add(address);
				else if (rels.Contains("icon"))
					icons.Add(address);
			}
		}

		// Touch icons come before plain icons, and addresses with any scheme other than http or
		// https are dropped.
		var all = touchIcons.Concat(icons).Where(a => a.Scheme == Uri.UriSchemeHttps || a.Scheme == Uri.UriSchemeHttp).ToList();
		// /favicon.ico is appended last, so the list is never empty.
		all.Add(new Uri(site, "/favicon.ico"));
		// Distinct keeps the first occurrence, so a page naming /favicon.ico keeps it at its
		// earlier place.
		return all.Distinct().ToList();
	}

	private async Task<ScatteredMemoryStream?> TryIconAsync(Uri icon, string email, CancellationToken cancellationToken)
	{
		var download = await AvatarHttp.TryDownloadAsync(httpClient, icon, logger, cancellationToken).ConfigureAwait(false);
		if (download == null)
			return null;

		var content = download.Value.Content;
		// Either an SVG media type or a .svg path is enough to render as SVG.
		bool svg = string.Equals(download.Value.MediaType, "image/svg+xml", StringComparison.OrdinalIgnoreCase)
			|| icon.AbsolutePath.EndsWith(".svg", StringComparison.OrdinalIgnoreCase);
		// SVG is drawn at avatarSize capped by maxAvatarSize, with the height taken from its
		// proportions; other images are refused when either side is below minAvatarSize, e.g. a
		// 16x16 icon when the minimum is 32.
		bool ok = svg
			? svgRenderer.TrySaveAsPng(content, Math.Min(avatarSize, maxAvatarSize), 0)
			: imageHandler.TryTranscodeAvatarAsPngOfOptimalSize(content, avatarSize, maxAvatarSize, email, out _,
				info => info.Width < minAvatarSize || info.Height < minAvatarSize);
		if (!ok)
		{
			// Only a returned stream leaves this method, so a refused or unreadable one is
			// disposed here.
			content.Dispose();
			return null;
		}
		// IAvatarProvider promises the stream at its start, and the conversion has just written
		// over it.
		content.Position = 0;
		return content;
	}
}
