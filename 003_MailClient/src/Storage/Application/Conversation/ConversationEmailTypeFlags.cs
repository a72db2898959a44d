/*
 * Bit flags for a mail's address headers; SenderMask is 3 and RecipientMask is 28.
 */
namespace MailClient.Storage.Application.Conversation;

[Flags]
public enum ConversationEmailTypeFlags
{
	None = 0,
	From = 1,
	Sender = 2,
	To = 4,
	CC = 8,
	BCC = 16,
	SenderMask = From | Sender,
	RecipientMask = To | CC | BCC,
}
