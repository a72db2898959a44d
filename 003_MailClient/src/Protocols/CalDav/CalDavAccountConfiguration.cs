namespace MailClient.Protocols.CalDav;

public class CalDavAccountConfiguration
{
}
