namespace MailClient.Protocols.Imap;

public class DelegatedImapAccountConfiguration
{
}
