using System.Xml.Serialization;

namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>What an address must have for the provider to serve it: the mail domains.</summary>
public class ProviderMatchXml
{
	[XmlElement("Domain")]
	public string[] Domain { get; set; }
}
