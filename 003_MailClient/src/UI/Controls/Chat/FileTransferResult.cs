/*
 * How a chat file download ended: cancelled, failed or completed.
 */
namespace MailClient.UI.Controls.Chat;

public enum FileTransferResult
{
	Cancelled,
	Error,
	Completed,
}
