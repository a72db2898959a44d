namespace MailClient.Protocols.Imap;

public class PublicFolderImapAccountConfiguration
{
}
