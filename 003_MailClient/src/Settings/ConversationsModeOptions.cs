/*
 * Conversation mode choices as a plain enum whose values run 0 to 11 in listed order.
 */
namespace MailClient.Settings;

public enum ConversationsModeOptions
{
	Conversations,
	ConversationsDisabled,
	ConversationsInAllViews,
	ConversationsInMessageListFromGmailFolderOnly,
	Display,
	DisplayInMessageDetail,
	DoNotUse,
	FilteredOutBin,
	List,
	NonThreaded,
	Off,
	Threads,
}
