namespace MailClient.Protocols.Exchange;

public class ExchangeAccountConfiguration
{
}
