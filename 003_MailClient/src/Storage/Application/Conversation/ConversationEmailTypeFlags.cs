namespace MailClient.Storage.Application.Conversation;

public enum ConversationEmailTypeFlags
{
	RecipientMask,
	SenderMask,
}
