namespace MailClient.Protocols.Imap;

public class ZaltaVexArchiveImapAccountConfiguration
{
}
