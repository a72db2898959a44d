namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Where the changes of a mail stand with its server: nothing to send, waiting to be sent,
/// being sent, or failed.
/// </summary>
public enum SynchronizationState
{
	None,
	NotStarted = None,
	Pending,
	InProgress,
	Failed,
}
