namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>
/// The brand section of a provider: the brand names that offer it (Yes) or do not (No).
/// </summary>
public class ProviderBrandXml
{
	public string[] Yes { get; set; }

	public string[] No { get; set; }
}
