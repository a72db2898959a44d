/*
 * Declares a three-value enum whose first value, Default, is zero.
 */
namespace MailClient.UI;

public enum ConversationKind
{
	Default,
	Folder,
	PartialFolder,
}
