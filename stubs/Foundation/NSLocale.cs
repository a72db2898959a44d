// Stand-in for macOS Foundation's NSLocale: the user's locale, taken from the .NET culture (set from LANG / LC_ALL).
using System.Globalization;

namespace Foundation;

public class NSLocale : NSObject
{
	private readonly Func<CultureInfo> culture;

	private NSLocale(Func<CultureInfo> culture)
	{
		this.culture = culture;
	}

	public static NSLocale SystemLocale { get; } = new NSLocale(() => CultureInfo.InvariantCulture);

	public static NSLocale CurrentLocale => new NSLocale(() => CultureInfo.CurrentCulture);

	/// <summary>
	/// Follows later changes of the current culture.
	/// </summary>
	public static NSLocale AutoUpdatingCurrentLocale { get; } = new NSLocale(() => CultureInfo.CurrentCulture);

	/// <summary>
	/// The user's languages, most preferred first, as language tags.
	/// </summary>
	public static string[] PreferredLanguages
	{
		get
		{
			var languages = (Environment.GetEnvironmentVariable("LANGUAGE") ?? string.Empty)
				.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(l => l.Split('.')[0].Replace('_', '-'))
				.ToList();
			var current = CultureInfo.CurrentUICulture.Name;
			if (current.Length > 0 && !languages.Contains(current))
			{
				languages.Add(current);
			}
			return languages.Count > 0 ? languages.ToArray() : new[] { "en" };
		}
	}

	/// <summary>
	/// The locale identifier in Apple's form, e.g. en_US; empty for the system (root) locale.
	/// </summary>
	public string Identifier => culture().Name.Replace('-', '_');

	public string? CountryCode
	{
		get
		{
			var name = culture().Name;
			if (name.Length == 0)
			{
				return null;
			}
			try
			{
				return new RegionInfo(name).TwoLetterISORegionName;
			}
			catch (ArgumentException)
			{
				return null;
			}
		}
	}

	public override string ToString() => Identifier;
}
