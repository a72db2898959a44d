namespace MailClient.UI.Controls.Mail;

public enum SyncItemState
{
	NotStarted,
}
