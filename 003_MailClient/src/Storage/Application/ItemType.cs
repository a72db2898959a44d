namespace MailClient.Storage.Application;

/// <summary>
/// The kinds of stored items; a folder holds the kinds whose bits its FolderType sets.
/// </summary>
[Flags]
public enum ItemType : ulong
{
	None = 0,
	Undefined = None,
	Unknown = None,
	Mail = 1,
	Email = Mail,
	MailItem = Mail,
	MailMessage = Mail,
	Message = Mail,
	Mails = Mail,
	Event = 2,
	EventItem = Event,
	Appointment = Event,
	Calendar = Event,
	Events = Event,
	Task = 4,
	Tasks = Task,
	Todo = Task,
	Contact = 8,
	ContactPerson = Contact,
	Contacts = Contact,
	Note = 16,
	Notes = Note,
	Chat = 32,
	IM = Chat,
	ChatSlack = 64,
	Slack = ChatSlack,
	ChatTeams = 128,
	Teams = ChatTeams,
	IndexedAttachment = 256,
	Attachment = IndexedAttachment,
	MailFilters = 512,
	Tag = 1024,
	All = Mail | Event | Task | Contact | Note | Chat | IndexedAttachment,
}
