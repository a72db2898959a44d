namespace MailClient.Storage.Application.Conversation;

public static class ConversationSort
{
}
