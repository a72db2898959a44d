using System.Collections;
using System.Globalization;
using System.Net.Http;
using System.Xml.Linq;

namespace MailClient.UI.Controls.ControlWidgetManager;

/// <summary>
/// A news feed read from the web: RSS 2.0 (channels of items) or Atom (one channel of entries).
/// </summary>
public class RssFeed
{
	/// <summary>
	/// A channel of a feed with its items.
	/// </summary>
	public class RssChannel
	{
		public string Title { get; set; } = string.Empty;

		public Uri? Link { get; set; }

		public RssItemCollection Items { get; } = new RssItemCollection();
	}

	/// <summary>
	/// The items of a channel.
	/// </summary>
	public class RssItemCollection : CollectionBase
	{
		public RssItem this[int index] => (RssItem)List[index]!;

		public int Add(RssItem item) => List.Add(item);
	}

	private RssFeed(Uri url)
	{
		Url = url;
	}

	/// <summary>
	/// The address the feed was read from.
	/// </summary>
	public Uri Url { get; }

	public List<RssChannel> Channels { get; } = new List<RssChannel>();

	/// <summary>
	/// Downloads and reads the feed at the address with an HTTP client of the factory.
	/// </summary>
	public static RssFeed Read(string url, Func<HttpClient> createHttpClient)
	{
		var feed = new RssFeed(new Uri(url));
		string xml;
		using (HttpClient client = createHttpClient())
			xml = client.GetStringAsync(feed.Url).GetAwaiter().GetResult();
		feed.Parse(XDocument.Parse(xml));
		return feed;
	}

	private void Parse(XDocument document)
	{
		XElement? root = document.Root;
		if (root == null)
			return;
		if (root.Name.LocalName == "feed")
		{
			// Atom: the feed is one channel of entries.
			XNamespace atom = root.Name.Namespace;
			var channel = new RssChannel
			{
				Title = (string?)root.Element(atom + "title") ?? string.Empty,
				Link = GetAtomLink(root, atom),
			};
			foreach (XElement entry in root.Elements(atom + "entry"))
			{
				channel.Items.Add(new RssItem
				{
					Title = (string?)entry.Element(atom + "title") ?? string.Empty,
					Link = GetAtomLink(entry, atom),
					Description = (string?)entry.Element(atom + "summary") ?? (string?)entry.Element(atom + "content") ?? string.Empty,
					PubDate = ParseDate((string?)entry.Element(atom + "published") ?? (string?)entry.Element(atom + "updated")),
				});
			}
			Channels.Add(channel);
			return;
		}

		// RSS 2.0 (and RSS 0.9x): rss/channel/item; RSS 1.0 (RDF) keeps the items beside the channel.
		foreach (XElement channelElement in root.Descendants().Where(e => e.Name.LocalName == "channel"))
		{
			var channel = new RssChannel
			{
				Title = ChildValue(channelElement, "title"),
				Link = ParseUri(ChildValue(channelElement, "link")),
			};
			IEnumerable<XElement> items = channelElement.Elements().Where(e => e.Name.LocalName == "item");
			if (!items.Any())
				items = root.Elements().Where(e => e.Name.LocalName == "item");
			foreach (XElement item in items)
			{
				channel.Items.Add(new RssItem
				{
					Title = ChildValue(item, "title"),
					Link = ParseUri(ChildValue(item, "link")),
					Description = ChildValue(item, "description"),
					PubDate = ParseDate(ChildValue(item, "pubDate") is { Length: > 0 } pub ? pub : ChildValue(item, "date")),
				});
			}
			Channels.Add(channel);
		}
	}

	private static string ChildValue(XElement element, string localName)
	{
		return element.Elements().FirstOrDefault(e => e.Name.LocalName == localName)?.Value ?? string.Empty;
	}

	private static Uri? GetAtomLink(XElement element, XNamespace atom)
	{
		XElement? link = element.Elements(atom + "link").FirstOrDefault(l => ((string?)l.Attribute("rel") ?? "alternate") == "alternate")
			?? element.Element(atom + "link");
		return ParseUri((string?)link?.Attribute("href"));
	}

	private static Uri? ParseUri(string? text)
	{
		return Uri.TryCreate(text?.Trim() ?? string.Empty, UriKind.Absolute, out Uri? uri) ? uri : null;
	}

	private static DateTime ParseDate(string? text)
	{
		if (string.IsNullOrWhiteSpace(text))
			return DateTime.MinValue;
		text = text!.Trim();
		if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTimeOffset value))
			return value.LocalDateTime;
		// RFC 822 dates with a zone name ("GMT", "EST") that DateTimeOffset does not read.
		string[] parts = text.Split(' ');
		if (parts.Length > 1 && DateTime.TryParse(string.Join(" ", parts.Take(parts.Length - 1)), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTime date))
			return date.ToLocalTime();
		return DateTime.MinValue;
	}
}
