namespace MailClient.Protocols.WebCal;

public class WebCalAccountConfiguration
{
}
