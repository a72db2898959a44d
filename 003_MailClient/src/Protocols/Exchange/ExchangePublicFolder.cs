namespace MailClient.Protocols.Exchange;

public class ExchangePublicFolder
{
}
