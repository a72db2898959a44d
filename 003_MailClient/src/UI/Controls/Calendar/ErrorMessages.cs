namespace MailClient.UI.Controls.Calendar;

public enum ErrorMessages
{
	Title,
}
