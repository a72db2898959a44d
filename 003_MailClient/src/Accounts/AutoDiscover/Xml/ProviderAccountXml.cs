using System.Xml.Serialization;

namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>The account the provider sets up: one entry per protocol server.</summary>
public class ProviderAccountXml
{
	[XmlElement("Protocol")]
	public ProtocolXml[] Protocol { get; set; }
}
