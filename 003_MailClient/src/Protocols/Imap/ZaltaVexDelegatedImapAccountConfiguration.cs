namespace MailClient.Protocols.Imap;

public class ZaltaVexDelegatedImapAccountConfiguration
{
}
