namespace MailClient.UI.Controls.Mail;

public enum ColumnPosition
{
	Center,
	Left,
	Right,
}
