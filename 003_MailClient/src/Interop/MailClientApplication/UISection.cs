namespace MailClient.Interop.MailClientApplication;

/// <summary>A section of the main window, as named by the macOS scripting interface.</summary>
public enum UISection
{
	Mail,
	Calenadar,
	Tasks,
	Contacts,
	Attachment,
	Notes,
	Chat,
	Widgets,
}
