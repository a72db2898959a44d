namespace MailClient.Protocols.Jabber;

public class JabberAccount
{
}
