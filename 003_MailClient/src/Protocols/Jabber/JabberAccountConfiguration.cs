namespace MailClient.Protocols.Jabber;

public class JabberAccountConfiguration
{
}
