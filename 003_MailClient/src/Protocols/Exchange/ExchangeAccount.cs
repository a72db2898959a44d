namespace MailClient.Protocols.Exchange;

public class ExchangeAccount
{
}
