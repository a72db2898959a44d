namespace MailClient;

public class XmlProviderAutodiscoverHost
{
}
