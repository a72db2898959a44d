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
	Contact = Contacts,
	/// <summary>A support (help desk) service that an account configuration may carry beside its data.</summary>
	Support = 512,
	/// <summary>The mailbox quota service of an account.</summary>
	Quota = 1024,
	CalDav = Caldav,
	Calendars = Calendar,
	Notes = Note,
	/// <summary>A plain internet mail account, as the first-run wizard offers it by default.</summary>
	InternetEmail = Mail,
	MailContactsCalendar = Mail | Contacts | Calendar
}
