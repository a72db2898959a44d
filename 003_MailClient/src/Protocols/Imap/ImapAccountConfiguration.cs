namespace MailClient.Protocols.Imap;

public class ImapAccountConfiguration
{
}
