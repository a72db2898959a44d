namespace MailClient.Protocols.RocketChat;

public class RocketChatAccountConfiguration
{
}
