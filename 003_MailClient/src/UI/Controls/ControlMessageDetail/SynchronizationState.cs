namespace MailClient.UI.Controls.ControlMessageDetail;

public enum SynchronizationState
{
	None,
}
