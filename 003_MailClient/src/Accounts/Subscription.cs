using System.Globalization;
using System.Xml.Linq;
using MailClient.Licensing;

namespace MailClient.Accounts;

/// <summary>
/// A subscription that comes with the licence (a trial, an add-on): its kind and the day it ends.
/// The XML form is a &lt;subscription&gt; element with type and expiration child elements; several
/// are kept together inside a &lt;subscriptions&gt; element.
/// </summary>
public class Subscription
{
	private const string ListElement = "subscriptions";

	public Subscription(string typeAsString, DateTime expirationDate)
	{
		TypeAsString = typeAsString;
		ExpirationDate = expirationDate;
		Type = Enum.TryParse(typeAsString, true, out SubscriptionType type) ? type : SubscriptionType.Other;
	}

	public SubscriptionType Type { get; }

	/// <summary>The kind as the licensing service names it.</summary>
	public string TypeAsString { get; }

	public DateTime ExpirationDate { get; }

	/// <summary>Reads one subscription element; null when it is not a valid one.</summary>
	public static Subscription? ParseFromXML(string xml)
	{
		try
		{
			return Parse(XElement.Parse(xml));
		}
		catch (Exception ex) when (ex is System.Xml.XmlException or FormatException)
		{
			return null;
		}
	}

	/// <summary>Reads the list written by ToXml; null when the text is not such a list.</summary>
	public static List<Subscription>? ParseMultipleFromXml(string xml)
	{
		try
		{
			XElement root = XElement.Parse(xml);
			if (!string.Equals(root.Name.LocalName, ListElement, StringComparison.OrdinalIgnoreCase))
				return null;
			return root.Elements().Select(Parse).Where(s => s != null).Cast<Subscription>().ToList();
		}
		catch (Exception ex) when (ex is System.Xml.XmlException or FormatException)
		{
			return null;
		}
	}

	/// <summary>Joins subscription elements, as the licensing service sent them, into one list element.</summary>
	public static string ToXml(List<string> subscriptionXmls)
	{
		return "<" + ListElement + ">" + string.Concat(subscriptionXmls) + "</" + ListElement + ">";
	}

	private static Subscription? Parse(XElement element)
	{
		if (!string.Equals(element.Name.LocalName, "subscription", StringComparison.OrdinalIgnoreCase))
			return null;
		string? Value(string name) => element.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, name, StringComparison.OrdinalIgnoreCase))?.Value.Trim();
		string? type = Value("type");
		string? expiration = Value("expiration");
		if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(expiration))
			return null;
		return new Subscription(type!, DateTime.Parse(expiration, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal));
	}
}
