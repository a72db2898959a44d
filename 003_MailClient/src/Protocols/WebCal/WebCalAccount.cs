namespace MailClient.Protocols.WebCal;

public class WebCalAccount
{
}
