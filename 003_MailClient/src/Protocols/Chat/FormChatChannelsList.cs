namespace MailClient.Protocols.Chat;

public static class FormChatChannelsList
{
}
