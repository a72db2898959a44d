namespace MailClient.Protocols.Imap;

public class LoggerFactory
{
}
