namespace MailClient.Interop.MailClientApplication;

/// <summary>The part of the main window to open.</summary>
public enum UIElement
{
	Mail,
	Calendar,
	Tasks,
	Contacts,
	Attachments,
	Attachment = Attachments,
	Notes,
	Chat,
}
