namespace MailClient.Accounts.AutoDiscover;

public class XmlProviderServices
{
}
