namespace MailClient.Protocols.RocketChat;

public class RocketChatAccount
{
}
