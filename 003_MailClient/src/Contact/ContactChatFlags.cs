/*
 * Bit flags for a chat, with power-of-two values so that they can be combined.
 */
namespace MailClient.Contact;

[Flags]
public enum ContactChatFlags
{
	None = 0,
	Starred = 1,
	ExternalGroup = 2,
	MSTeamsChannel = 4
}
