using System.Globalization;
using System.Xml.Linq;

namespace MailClient.Licensing;

/// <summary>
/// A licence as the licensing service issues it: who holds it, from when to when it runs, for how
/// many users, up to which program version, and of what kind.
/// </summary>
/// <remarks>
/// The XML form is a &lt;license&gt; element whose child elements (matched without regard to case)
/// are name, email, start, expiration, count, highestallowedversion and type.
/// </remarks>
public class License
{
	public License(string name, string email, DateTime start, DateTime expiration, int count, string highestAllowedVersion, LicenseType type)
	{
		Name = name;
		Email = email;
		Start = start;
		Expiration = expiration;
		Count = count;
		HighestAllowedVersion = highestAllowedVersion;
		Type = type;
	}

	public string Name { get; }

	public string Email { get; }

	public DateTime Start { get; }

	public DateTime Expiration { get; }

	public int Count { get; }

	/// <summary>The highest program version the licence covers; empty when it covers every version.</summary>
	public string HighestAllowedVersion { get; }

	public LicenseType Type { get; }

	public bool Expired => DateTime.UtcNow > Expiration;

	/// <summary>Reads a licence from its XML form; throws FormatException when it is not one.</summary>
	public static License ParseFromXml(string xml)
	{
		XElement root;
		try
		{
			root = XElement.Parse(xml);
		}
		catch (System.Xml.XmlException ex)
		{
			throw new FormatException(ex.Message, ex);
		}
		if (!string.Equals(root.Name.LocalName, "license", StringComparison.OrdinalIgnoreCase))
			throw new FormatException("Not a license element: " + root.Name.LocalName);

		string? Value(string name) => root.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value.Trim();

		DateTime ParseDate(string name, bool required)
		{
			string? text = Value(name);
			if (string.IsNullOrEmpty(text))
			{
				if (required)
					throw new FormatException("The license has no " + name + ".");
				return DateTime.MinValue;
			}
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}

		string? countText = Value("count");
		int count = string.IsNullOrEmpty(countText) ? 1 : int.Parse(countText, CultureInfo.InvariantCulture);

		string? typeText = Value("type");
		LicenseType type = LicenseType.Paid;
		if (!string.IsNullOrEmpty(typeText) && !Enum.TryParse(typeText, true, out type))
			throw new FormatException("Unknown license type: " + typeText);

		return new License(Value("name") ?? string.Empty, Value("email") ?? string.Empty, ParseDate("start", false), ParseDate("expiration", true), count, Value("highestallowedversion") ?? string.Empty, type);
	}
}
