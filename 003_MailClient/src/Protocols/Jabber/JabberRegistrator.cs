namespace MailClient.Protocols.Jabber;

public class JabberRegistrator
{
}
