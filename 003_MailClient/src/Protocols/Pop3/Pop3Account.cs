namespace MailClient.Protocols.Pop3;

public class Pop3Account
{
}
