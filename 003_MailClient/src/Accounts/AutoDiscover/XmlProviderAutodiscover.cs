namespace MailClient.Accounts.AutoDiscover;

public class XmlProviderAutodiscover
{
}
