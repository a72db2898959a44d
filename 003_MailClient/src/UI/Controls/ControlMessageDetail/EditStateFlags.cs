namespace MailClient.UI.Controls.ControlMessageDetail;

public enum EditStateFlags
{
	Copy,
	None,
}
