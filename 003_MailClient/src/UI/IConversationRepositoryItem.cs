namespace MailClient.UI;

public interface IConversationRepositoryItem
{
}
