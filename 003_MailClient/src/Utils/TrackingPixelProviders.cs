using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace MailClient.Utils;

/// <summary>
/// The known services that track mail opening with hidden images, read from their list
/// (providers-tracking-pixel.xml: elements with a name and a URL pattern).
/// </summary>
public static class TrackingPixelProviders
{
	/// <summary>A tracking service: its name and the pattern its image addresses match.</summary>
	public sealed class Provider
	{
		public Provider(string name, Regex pattern)
		{
			Name = name;
			Pattern = pattern;
		}

		public string Name { get; }

		public Regex Pattern { get; }

		public override string ToString() => Name;
	}

	private static volatile IReadOnlyList<Provider> providers = Array.Empty<Provider>();

	public static void RefreshProviders(string path)
	{
		using var stream = File.OpenRead(path);
		RefreshProviders(stream);
	}

	/// <summary>Reads the list: every element with a "name" attribute and a "pattern" (regular expression) or "domain" attribute or child.</summary>
	public static void RefreshProviders(Stream stream)
	{
		var document = XDocument.Load(stream);
		var list = new List<Provider>();
		foreach (var element in document.Descendants())
		{
			string? name = (string?)element.Attribute("name") ?? (string?)element.Element("name");
			string? pattern = (string?)element.Attribute("pattern") ?? (string?)element.Element("pattern") ?? (string?)element.Attribute("regex");
			string? domain = (string?)element.Attribute("domain") ?? (string?)element.Element("domain");
			if (string.IsNullOrEmpty(name))
				continue;
			if (!string.IsNullOrEmpty(pattern))
				list.Add(new Provider(name!, new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)));
			else if (!string.IsNullOrEmpty(domain))
				list.Add(new Provider(name!, new Regex(@"^[a-z]+://([^/]*\.)?" + Regex.Escape(domain!) + @"([:/?#]|$)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)));
		}
		providers = list;
	}

	/// <summary>The name of the service an image address belongs to; null when it is not a known tracker.</summary>
	public static string? MatchURL(string url)
		=> string.IsNullOrEmpty(url) ? null : providers.FirstOrDefault(p => p.Pattern.IsMatch(url))?.Name;
}
