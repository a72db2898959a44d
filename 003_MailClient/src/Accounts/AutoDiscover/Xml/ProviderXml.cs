namespace MailClient.Accounts.AutoDiscover.Xml;

public class ProviderXml
{
}
