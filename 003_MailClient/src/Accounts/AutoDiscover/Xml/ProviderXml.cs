using System.Xml.Serialization;

namespace MailClient.Accounts.AutoDiscover.Xml;

public class ProviderXml
{
	/// <summary>The provider's identifier (for example, the OAuth service it signs in with); may be missing.</summary>
	[XmlAttribute("id")]
	public string Id { get; set; }

	/// <summary>The provider's name as shown to the user.</summary>
	[XmlAttribute("name")]
	public string Name { get; set; }

	/// <summary>The mail domains the provider serves.</summary>
	public ProviderMatchXml Match { get; set; }

	/// <summary>The servers of the account the provider sets up.</summary>
	public ProviderAccountXml Account { get; set; }

	/// <summary>A note shown to the user once the account is set up (for example, to turn on IMAP access at the provider).</summary>
	public string Note { get; set; }

	/// <summary>Where the provider is offered: its account types and the cultures it is shown (or not shown) in.</summary>
	public ProviderDisplayXml Display { get; set; }

	/// <summary>The brands of the application that offer the provider (or do not).</summary>
	public ProviderBrandXml Brand { get; set; }
}
