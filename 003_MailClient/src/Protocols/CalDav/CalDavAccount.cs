namespace MailClient.Protocols.CalDav;

public class CalDavAccount
{
}
