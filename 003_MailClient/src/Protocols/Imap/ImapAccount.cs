namespace MailClient.Protocols.Imap;

public class ImapAccount
{
}
