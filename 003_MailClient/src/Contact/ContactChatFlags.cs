namespace MailClient.Contact;

public enum ContactChatFlags
{
	None,
}
