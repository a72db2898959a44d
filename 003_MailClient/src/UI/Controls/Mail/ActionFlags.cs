namespace MailClient.UI.Controls.Mail;

public enum ActionFlags
{
	Read,
}
