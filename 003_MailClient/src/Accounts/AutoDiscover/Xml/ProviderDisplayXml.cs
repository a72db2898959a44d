namespace MailClient.Accounts.AutoDiscover.Xml;

/// <summary>
/// The display section of a provider: account types (AccountType names; none means IMAP) and the
/// culture names it is shown in (Yes) or hidden in (No).
/// </summary>
public class ProviderDisplayXml
{
	public string[] Type { get; set; }

	public string[] Yes { get; set; }

	public string[] No { get; set; }
}
