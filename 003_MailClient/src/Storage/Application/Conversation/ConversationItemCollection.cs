/*
 * Declares a class with no members of its own.
 */
namespace MailClient.Storage.Application.Conversation;

public class ConversationItemCollection
{
}
