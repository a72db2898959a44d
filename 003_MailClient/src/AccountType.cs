namespace MailClient;

/// <summary>The kinds of data an account serves, and the server kinds some accounts are told apart by.</summary>
[Flags]
public enum AccountType
{
	None = 0,
	Mail = 1,
	Calendar = 2,
	Contacts = 4,
	Task = 8,
	Note = 16,
	Chat = 32,
	Caldav = 64,
	Exchange = 128,
	IMAP = 256,
	Email = Mail,
	EmailAccount = Mail,
	Contact = Contacts
}
