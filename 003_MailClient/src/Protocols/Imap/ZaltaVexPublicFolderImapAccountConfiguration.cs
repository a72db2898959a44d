namespace MailClient.Protocols.Imap;

public class ZaltaVexPublicFolderImapAccountConfiguration
{
}
