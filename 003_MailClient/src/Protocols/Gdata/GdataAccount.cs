namespace MailClient.Protocols.Gdata;

public class GdataAccount
{
}
