namespace MailClient.Accounts.AutoDiscover.Xml;

public class ProviderXml
{
	/// <summary>Where the provider is offered: its account types and the cultures it is shown (or not shown) in.</summary>
	public ProviderDisplayXml Display { get; set; }

	/// <summary>The brands of the application that offer the provider (or do not).</summary>
	public ProviderBrandXml Brand { get; set; }
}
