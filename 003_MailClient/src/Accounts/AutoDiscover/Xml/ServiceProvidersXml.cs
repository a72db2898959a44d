using System.Xml.Serialization;

namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>The root of providers.xml: every known mail service provider.</summary>
[XmlRoot("Providers")]
public class ServiceProvidersXml
{
	[XmlElement("Provider")]
	public ProviderXml[] Provider { get; set; }
}
