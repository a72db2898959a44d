namespace MailClient.Storage.Application.Conversation;

public class ConversationItem
{
}
