namespace MailClient.Protocols.ZaltaVex.Chat;

public class ZaltaVexChatAccount
{
}
