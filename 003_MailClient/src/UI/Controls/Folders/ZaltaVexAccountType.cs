namespace MailClient.UI.Controls.Folders;

public enum ZaltaVexAccountType
{
	Calendar,
	Contacts,
}
