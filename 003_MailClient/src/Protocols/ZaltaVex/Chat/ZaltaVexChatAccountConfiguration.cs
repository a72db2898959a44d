namespace MailClient.Protocols.ZaltaVex.Chat;

public class ZaltaVexChatAccountConfiguration
{
}
